// Builds scenes on the engine stand-in as a Unity scene would hold them, and plays the user.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
	public const float Step = 0.25f;
	public static SteamVR_TrackedController left, right;
	static GameObject root;
	static Collider pointer;

	public static string StreamsCsv => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "streams.csv"));

	/// <summary>
	/// Starts an empty scene; what Obj makes stays inactive until Load, as a scene is before it loads.
	/// </summary>
	public static void New()
	{
		EngineHost.Reset();
		SteamVR_LoadLevel.loadRequests.Clear();
		root = new GameObject("Scene");
		root.SetActive(false);
		pointer = new GameObject("Pointer") { tag = "Pointer" }.AddComponent<Collider>();
	}

	public static GameObject Obj(string name = "Object")
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(root.transform);
		return go;
	}

	public static T Add<T>() where T : Component, new() => Obj(typeof(T).Name).AddComponent<T>();

	public static void Load() => root.SetActive(true);

	public static void Run(int frames = 1)
	{
		for (int i = 0; i < frames; i++)
		{
			EngineHost.Frame(Step);
		}
	}

	/// <summary>
	/// SceneCtrl with its level loader, two controllers, a teleport map, a click prompt and a Player.
	/// </summary>
	public static SceneCtrl Ctrl()
	{
		SceneCtrl ctrl = Add<SceneCtrl>();
		ctrl.gameObject.AddComponent<SteamVR_LoadLevel>().levelName = "Reload";
		left = Add<SteamVR_TrackedController>();
		right = Add<SteamVR_TrackedController>();
		ctrl.controllerLeft = left.gameObject;
		ctrl.controllerRight = right.gameObject;
		ctrl.blinkMap = Obj("Map");
		ctrl.clickPadPromptSet = Obj("Prompt");
		Obj("Player").tag = "Player";
		ctrl.startSystemButton = ctrl.startModeButton = ctrl.startVisButton = Button().gameObject;
		return ctrl;
	}

	public static MenuButton Button(bool active = false)
	{
		MenuButton button = Add<MenuButton>();
		button.isActive = active;
		button.hovering = Obj("Hover");
		button.click = Obj("Click");
		return button;
	}

	public static void Point(Component target) => target.gameObject.SendMessage("OnTriggerEnter", pointer);
	public static void Leave(Component target) => target.gameObject.SendMessage("OnTriggerExit", pointer);

	/// <summary>
	/// Holds the left trigger for a frame, then lets it go for a frame.
	/// </summary>
	public static void Pull()
	{
		left.triggerPressed = true;
		Run();
		left.triggerPressed = false;
		Run();
	}

	/// <summary>
	/// Holds the left pad for a frame, then lets it go for a frame.
	/// </summary>
	public static void Pad()
	{
		left.padPressed = true;
		Run();
		left.padPressed = false;
		Run();
	}

	public static TourSection Section(float countDown, bool justAudio = false)
	{
		TourSection section = Add<TourSection>();
		section.progressCountDown = countDown;
		section.isJustAudio = justAudio;
		section.tourAudio = new AudioClip();
		return section;
	}

	public static TourGuide Tour(params TourSection[] sections)
	{
		TourGuide guide = Add<AudioSource>().gameObject.AddComponent<TourGuide>();
		guide.tourSections = sections.Select(s => s.gameObject).ToArray();
		return guide;
	}

	public static void Click(Component button)
	{
		Point(button);
		Pull();
		Leave(button);
	}
}
