// The start: does the engine's part for one scene. It builds the scene in code with the project's
// classes, as a Unity scene would hold them, plays the user's pointer and controller on the menu,
// and prints what a user would see of the streamlines, frame by frame.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The program stops with exit code 1 and a message when no path is given or the file does not
// exist; it returns 0 only after the frame loop.
if (args.Length == 0 || !File.Exists(args[0]))
{
	Console.WriteLine(args.Length == 0 ? "Give the path of a streamline CSV file, e.g. src/Data/streams.csv." : $"There is no file {args[0]}.");
	return 1;
}

// The scene stays inactive until it loads, so that every Awake sees the values set here.
GameObject scene = new GameObject("Scene");
scene.SetActive(false);
// Each object is parented to the scene unless another parent is given, so none of them wakes
// before the scene is switched on.
GameObject Obj(string name, GameObject parent = null)
{
	GameObject go = new GameObject(name);
	go.transform.SetParent((parent ?? scene).transform);
	return go;
}

SceneCtrl ctrl = Obj("SceneCtrl").AddComponent<SceneCtrl>();
// The level loader only records levelName in SteamVR_LoadLevel.loadRequests when triggered; no
// level is loaded.
ctrl.gameObject.AddComponent<SteamVR_LoadLevel>().levelName = "Walkthrough";
SteamVR_TrackedController left = Obj("Controller (left)").AddComponent<SteamVR_TrackedController>();
ctrl.controllerLeft = left.gameObject;
ctrl.controllerRight = Obj("Controller (right)").AddComponent<SteamVR_TrackedController>().gameObject;
ctrl.clickPadPromptSet = Obj("Click pad prompt");
ctrl.blinkMap = Obj("Teleport map");
GameObject player = Obj("Player");
player.tag = "Player";
ctrl.cLowSet = new Color(0, 0, 1, 1);
ctrl.cMidSet = new Color(0, 1, 0, 1);
ctrl.cMidHighSet = new Color(1, 1, 0, 1);
ctrl.cHighSet = new Color(1, 0, 0, 1);

GameObject hub = Obj("CSV hub");
hub.AddComponent<CSV_Hub>().csvFile = new TextAsset(File.ReadAllText(args[0]));
ctrl.startHUB = hub;

// Prefabs are active objects kept under an inactive holder.
GameObject prefabs = Obj("Prefabs");
// The holder is itself a child of the inactive scene, and it stays inactive when the scene is
// switched on.
prefabs.SetActive(false);
GameObject streamHub = Obj("Stream hub", prefabs);
streamHub.AddComponent<StreamHUB>();
GameObject stream = Obj("Stream", prefabs);
stream.AddComponent<ParticleSystem>();
stream.AddComponent<ParticleSystemRenderer>();
CSV_StreamLineRenderer line = stream.AddComponent<CSV_StreamLineRenderer>();
line.streamMat = new Material { name = "Streamline" };
line.smokeMat = new Material { name = "Smoke" };
line.streamEmission = 20;
line.smokeEmission = 5;
EditorStreamSpawn spawn = Obj("Stream spawner").AddComponent<EditorStreamSpawn>();
spawn.streamHUB = streamHub;
spawn.streamLine = stream;
spawn.streamsToSpawn = 4; // one more than the shipped file's streams, which stays dormant
spawn.mirror = true;

// Each button passes 0 for its own kind and -1 for the other three, and gets a child object as its
// click.
MenuButton Button(string name, int systemType, int modeType, int visType, int mapLocation)
{
	MenuButton button = Obj(name).AddComponent<MenuButton>();
	button.click = Obj(name + " clicked", button.gameObject);
	MenuButton_VisualizationVariable choice = button.gameObject.AddComponent<MenuButton_VisualizationVariable>();
	(choice.systemType, choice.modeType, choice.visType, choice.mapLocation) = (systemType, modeType, visType, mapLocation);
	return button;
}
MenuButton system = Button("System", 0, -1, -1, -1);
system.isSystem = true;
MenuButton mode = Button("Mode", -1, 0, -1, -1);
mode.isMode = true;
MenuButton vis = Button("Streamlines", -1, -1, 0, -1);
vis.isVis = true;
MenuButton map = Button("Map location", -1, -1, -1, 0);
map.isMap = true;

Legend_Ctrl legend = Obj("Legend").AddComponent<Legend_Ctrl>();
legend.legendMats = new[] { new Material { name = "Velocity legend" }, new Material { name = "Contour legend" } };
legend.legendHolder = Obj("Legend holder");
legend.legend = Obj("Legend board", legend.legendHolder);
legend.legend.AddComponent<MeshRenderer>();
legend.playerReference = player;
legend.playerHub = player;
MenuMapSwitch maps = Obj("Menu map").AddComponent<MenuMapSwitch>();
maps.streamMap = Obj("Stream map");
maps.conMap = Obj("Contour map");

// Activating the scene runs Awake on every component set up above, using the values assigned so
// far.
scene.SetActive(true);

// One frame lasts 1/90 of a second, so 90 frames make one simulated second.
const float step = 1f / 90;
// The pointer sits outside the scene and carries the "Pointer" tag; the tests' pointer has the
// same tag.
Collider pointer = new GameObject("Pointer") { tag = "Pointer" }.AddComponent<Collider>();
foreach (MenuButton button in new[] { system, mode, vis, map })
{
	// Each button gets the same sequence as the tests' Scene.Click: the pointer enters, the
	// trigger is held for one frame and released for one, then the pointer leaves.
	button.gameObject.SendMessage("OnTriggerEnter", pointer);
	left.triggerPressed = true;
	EngineHost.Frame(step);
	left.triggerPressed = false;
	EngineHost.Frame(step);
	button.gameObject.SendMessage("OnTriggerExit", pointer);
}
Console.WriteLine($"Chosen: system {SceneCtrl.systemType}, mode {SceneCtrl.modeType}, vis type {SceneCtrl.visType}, map location {SceneCtrl.mapLocation}");

// The renderers are gathered once, so the loop below never sees renderers created later.
CSV_StreamLineRenderer[] streams = UnityEngine.Object.FindObjectsOfType<CSV_StreamLineRenderer>();
bool started = false;
// The cap of 10000 frames is about 111 simulated seconds at this step, in case the streams never
// finish.
for (int frame = 1; frame < 10000; frame++)
{
	EngineHost.Frame(step);
	// The started flag makes sure the start line and the dormant report are printed only once.
	if (SceneCtrl.streamsActive && !started)
	{
		started = true;
		Console.WriteLine($"Frame {frame}: streams on");
		foreach (CSV_StreamLineRenderer r in streams.Where(r => r.isDormant))
		{
			// A negative mirrored value marks the mirrored copy of a stream.
			Console.WriteLine($"Stream {r.streamNumber}{(r.mirrored < 0 ? " mirrored" : "")} stays dormant: the file has {hub.GetComponent<CSV_Hub>().streamCountTotal} streams");
		}
	}
	// A stream counts as live while its particle emission is enabled.
	CSV_StreamLineRenderer[] live = streams.Where(r => r.GetComponent<ParticleSystem>().emission.enabled).ToArray();
	foreach (CSV_StreamLineRenderer r in live)
	{
		Console.WriteLine($"Frame {frame}: stream {r.streamNumber}{(r.mirrored < 0 ? " mirrored" : "")} at {r.transform.position}, colour {r.GetComponent<ParticleSystem>().main.startColor}");
	}
	// Every stream has walked to its end once, after starting, no emitter is live.
	if (started && frame > 2 && live.Length == 0)
	{
		break;
	}
}
return 0;
