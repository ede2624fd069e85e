/*
 * Checks SceneCtrl and the scene switch, door and colour-switch scripts on scenes built through
 * Scene, reading the static state that SceneCtrl exposes (streamsActive, contoursActive, the click
 * flags and load requests) after each frame. Choices are set either by clicking
 * MenuButton_VisualizationVariable buttons or by writing the static fields directly, then one or
 * more frames are run before each assertion.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void ChoosingSystemModeStreamlinesAndLocationTurnsStreamsOn()
	{
		Scene.New();
		Scene.Ctrl();
		// Each button sets one of system, mode, vis and map to 0 and leaves the other three at -1,
		// and is flagged as the matching kind of button below.
		MenuButton[] buttons = new[] { (0, -1, -1, -1), (-1, 0, -1, -1), (-1, -1, 0, -1), (-1, -1, -1, 0) }.Select(c =>
		{
			MenuButton button = Scene.Button();
			MenuButton_VisualizationVariable choice = button.gameObject.AddComponent<MenuButton_VisualizationVariable>();
			(choice.systemType, choice.modeType, choice.visType, choice.mapLocation) = c;
			return button;
		}).ToArray();
		(buttons[0].isSystem, buttons[1].isMode, buttons[2].isVis, buttons[3].isMap) = (true, true, true, true);
		Scene.Load();
		foreach (MenuButton button in buttons)
		{
			// Streams must stay off until all four choices have been clicked.
			Assert.False(SceneCtrl.streamsActive);
			Scene.Click(button);
		}
		Scene.Run();
		Assert.True(SceneCtrl.streamsActive);
		Assert.False(SceneCtrl.contoursActive);
	}

	[Fact]
	public void StreamsAndContoursFollowTheChoicesAndButtons()
	{
		Scene.New();
		SceneCtrl ctrl = Scene.Ctrl();
		// One button that is already active stands in for the start system, mode and vis buttons.
		ctrl.startSystemButton = ctrl.startModeButton = ctrl.startVisButton = Scene.Button(active: true).gameObject;
		MenuButton map = Scene.Button();
		Scene.Load();
		SceneCtrl.activeMapButton = map.gameObject;
		(SceneCtrl.systemType, SceneCtrl.visType, SceneCtrl.mapLocation) = (0, 0, 1);
		Scene.Run(2);
		// With the map button still inactive, the choices alone must not turn streams on, even
		// after two frames.
		Assert.False(SceneCtrl.streamsActive);
		map.isActive = true;
		Scene.Run();
		Assert.True(SceneCtrl.streamsActive);

		SceneCtrl.visType = 3;
		Scene.Run();
		// visType 3 must swap streams for contours, and visType 2 must swap them back.
		Assert.Equal((false, true), (SceneCtrl.streamsActive, SceneCtrl.contoursActive));
		SceneCtrl.visType = 2;
		Scene.Run();
		Assert.Equal((true, false), (SceneCtrl.streamsActive, SceneCtrl.contoursActive));

		SceneCtrl.mapLocation = 2;
		Scene.Run();
		// A new mapLocation must turn streams off for one frame and back on in the next.
		Assert.False(SceneCtrl.streamsActive);
		Scene.Run();
		Assert.True(SceneCtrl.streamsActive);

		map.isActive = false;
		ctrl.mapOverride = true;
		Scene.Run();
		// With mapOverride set, streams must stay on although the map button is now off.
		Assert.True(SceneCtrl.streamsActive);

		SceneCtrl.systemType = -1;
		Scene.Run();
		Assert.False(SceneCtrl.streamsActive);
	}

	[Fact]
	public void ControllerButtonsBecomeSceneState()
	{
		Scene.New();
		SceneCtrl ctrl = Scene.Ctrl();
		ctrl.hasTutorialImage = true;
		ctrl.tutorialImage = Scene.Obj("Tutorial");
		Scene.Load();
		Scene.Run();
		Assert.False(ctrl.blinkMap.activeSelf);

		(Scene.right.gripped, Scene.right.menuPressed, Scene.left.padPressed) = (true, true, true);
		Scene.Run();
		// Right grip must show the teleport map, right menu must set menuClicked and left pad
		// vivePadClicked, all within the frame they are pressed.
		Assert.True(ctrl.blinkMap.activeSelf && SceneCtrl.menuClicked && SceneCtrl.vivePadClicked);
		Assert.False(SceneCtrl.triggerPulled);
		Scene.Run();
		// By the second frame with these held, the tutorial image must be hidden.
		Assert.False(ctrl.tutorialImage.activeSelf);

		(Scene.right.gripped, Scene.right.menuPressed, Scene.left.padPressed, Scene.right.triggerPressed) = (false, false, false, true);
		Scene.Run();
		Assert.True(SceneCtrl.triggerPulled);
		// Releasing everything but the right trigger must clear the map and both click flags.
		Assert.False(ctrl.blinkMap.activeSelf || SceneCtrl.menuClicked || SceneCtrl.vivePadClicked);
	}

	[Fact]
	public void RReloadsAndASceneSwitchLoadsItsLevelOnce()
	{
		Scene.New();
		Scene.Ctrl();
		SceneSwitch exit = Scene.Add<SceneSwitch>();
		exit.hovering = Scene.Obj();
		exit.gameObject.AddComponent<SteamVR_LoadLevel>().levelName = "Office";
		Scene.Load();
		// R pressed during this frame must make SceneCtrl's own loader, named Reload in
		// Scene.Ctrl, request a load once.
		EngineHost.Frame(Scene.Step, KeyCode.R);
		Assert.Equal(new[] { "Reload" }, SteamVR_LoadLevel.loadRequests);

		Scene.Point(exit);
		Assert.True(exit.hovering.activeSelf);
		Scene.left.triggerPressed = true;
		// The trigger is held for three frames and then through Pull's held frame, yet Office must
		// be requested only once.
		Scene.Run(3);
		Scene.Pull();
		Assert.Equal(new[] { "Reload", "Office" }, SteamVR_LoadLevel.loadRequests);
	}

	[Fact]
	public void TheDoorSwingsOpenOnAPullAndClosedOnTheNext()
	{
		Scene.New();
		Scene.Ctrl();
		DoorOpening door = Scene.Add<DoorOpening>();
		door.hovering = Scene.Obj();
		Scene.Load();
		Scene.Run();
		Scene.Point(door);
		Scene.Pull();
		// Fifty frames of 0.25 s give the swing 12.5 s to finish, ending at 270 degrees about z.
		Scene.Run(50);
		Assert.Equal(270, door.transform.eulerAngles.z, 0.01);
		Scene.Pull();
		Scene.Run(50);
		// A w of magnitude 1 means the rotation is back to identity, up to sign, so the door is
		// closed again.
		Assert.Equal(1, System.Math.Abs(door.transform.rotation.w), 0.0001);
		Scene.left.triggerPressed = true;
		// Holding the trigger for 100 frames must open the door once and leave it open.
		Scene.Run(100);
		Assert.Equal(270, door.transform.eulerAngles.z, 0.01);
	}

	[Fact]
	public void ColourSwitchObjectsTakeTheSystemMaterial()
	{
		Scene.New();
		SceneCtrl ctrl = Scene.Ctrl();
		ctrl.systemMaterials = new[] { new Material(), new Material() };
		ctrl.colourSwitchObjects = new[] { Scene.Obj(), Scene.Obj() };
		foreach (GameObject o in ctrl.colourSwitchObjects)
		{
			o.AddComponent<MeshRenderer>();
		}
		Scene.Load();
		SceneCtrl.systemMaterialTracker = 1;
		Scene.Run();
		// With systemMaterialTracker at 1, one frame must give every colour-switch object's
		// renderer systemMaterials[1].
		Assert.All(ctrl.colourSwitchObjects, o => Assert.Same(ctrl.systemMaterials[1], o.GetComponent<MeshRenderer>().material));
	}
}
