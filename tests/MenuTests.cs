/*
 * Checks the menu scripts on scenes built through Scene: each test starts with Scene.New, adds
 * SceneCtrl and the two controllers where the scripts need them, wires buttons to the objects they
 * act on, and calls Scene.Load so Awake runs on the whole scene at once. The user is then played
 * by sending the button OnTriggerEnter and OnTriggerExit with the Pointer collider and by holding
 * the left trigger for whole frames. The static choices on SceneCtrl are not touched by Scene.New,
 * so a test sets the ones its assertions depend on.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void PullingTheTriggerOnAButtonFlipsItAndRegistersIt()
	{
		Scene.New();
		Scene.Ctrl();
		MenuButton button = Scene.Button();
		button.isSystem = true;
		Scene.Load();
		// One frame lets Start run before the resting state is checked.
		Scene.Run();
		Assert.False(button.hovering.activeSelf || button.click.activeSelf);

		// Point sends OnTriggerEnter straight to the button, so the hover object must show without
		// waiting for a frame.
		Scene.Point(button);
		Assert.True(button.hovering.activeSelf);
		// Pull holds the trigger for one frame and releases it the next, so one pull must flip the
		// button exactly once.
		Scene.Pull();
		Assert.True(button.isActive && button.click.activeSelf);
		// Because isSystem was set, the flipped button must also be the one SceneCtrl records as
		// its active system button.
		Assert.Same(button.gameObject, SceneCtrl.activeSystemButton);
		Scene.Pull();
		Assert.False(button.isActive || button.click.activeSelf);
		Scene.Leave(button);
		Assert.False(button.hovering.activeSelf);
	}

	[Fact]
	public void AHeldTriggerFlipsOnceUntilReleasedOrTheButtonIsLeft()
	{
		Scene.New();
		Scene.Ctrl();
		MenuButton button = Scene.Button();
		Scene.Load();
		Scene.Point(button);
		// The trigger is held across two frames, yet the button must end active, so a held trigger
		// counts once rather than once per frame.
		Scene.left.triggerPressed = true;
		Scene.Run(2);
		Assert.True(button.isActive);

		// Leaving and re-entering while the trigger is still down must not flip the button again.
		Scene.Leave(button);
		Scene.Run();
		Scene.Point(button);
		Scene.Run();
		Assert.False(button.isActive);

		// Only after a frame with the trigger released does holding it again flip the button.
		Scene.left.triggerPressed = false;
		Scene.Run();
		Scene.left.triggerPressed = true;
		Scene.Run();
		Assert.True(button.isActive);
	}

	[Fact]
	public void ActivatingAButtonTurnsItsGroupOff()
	{
		Scene.New();
		Scene.Ctrl();
		MenuButton button = Scene.Button();
		MenuButton other = Scene.Button(active: true);
		// The other button starts active; being listed in otherButtons, it must be off after this
		// button is clicked on.
		button.gameObject.AddComponent<MenuButton_Switch>().otherButtons = new[] { other.gameObject };
		Scene.Load();
		Scene.Click(button);
		Assert.True(button.isActive);
		Assert.False(other.isActive);
	}

	[Fact]
	public void AnActiveButtonWritesItsChoicesIntoSceneCtrl()
	{
		Scene.New();
		Scene.Ctrl();
		MenuButton button = Scene.Button();
		MenuButton_VisualizationVariable choice = button.gameObject.AddComponent<MenuButton_VisualizationVariable>();
		(choice.systemType, choice.visType, choice.mapLocation) = (1, 2, 3);
		// The choice sets system 1, vis 2 and map 3 but leaves modeType unset, so the 4 put into
		// SceneCtrl here must survive the click, giving (1, 4, 2, 3).
		Scene.Load();
		SceneCtrl.modeType = 4;
		Scene.Click(button);
		Assert.Equal((1, 4, 2, 3), (SceneCtrl.systemType, SceneCtrl.modeType, SceneCtrl.visType, SceneCtrl.mapLocation));
	}

	[Fact]
	public void TheMenuMapFollowsTheVisType()
	{
		Scene.New();
		MenuMapSwitch maps = Scene.Add<MenuMapSwitch>();
		maps.streamMap = Scene.Obj();
		maps.conMap = Scene.Obj();
		Scene.Load();
		// Each row gets one frame: visType 3 must show only streamMap, 0 only conMap, and -1
		// neither.
		foreach ((int vis, bool stream, bool con) in new[] { (3, true, false), (0, false, true), (-1, false, false) })
		{
			SceneCtrl.visType = vis;
			Scene.Run();
			Assert.Equal((stream, con), (maps.streamMap.activeSelf, maps.conMap.activeSelf));
		}
	}

	[Fact]
	public void AnArrowSwitchesMenuPagesAndAHiddenButtonComesBackUnpressed()
	{
		Scene.New();
		Scene.Ctrl();
		MenuButton_MenuSwitch pages = Scene.Add<MenuButton_MenuSwitch>();
		pages.leftArrow = Scene.Add<MenuButton_Hover>().gameObject;
		pages.rightArrow = Scene.Add<MenuButton_Hover>().gameObject;
		MenuButton_Hover arrow = pages.rightArrow.GetComponent<MenuButton_Hover>();
		pages.leftArrow.GetComponent<MenuButton_Hover>().hovering = Scene.Obj();
		arrow.hovering = Scene.Obj();
		pages.visualizeMenu = Scene.Obj("Visualise");
		pages.productMenu = Scene.Obj("Product");
		// An active button placed under the visualise page, with MenuButton_Reset, shows what
		// hiding its page does to it.
		MenuButton pressed = Scene.Button(active: true);
		pressed.gameObject.AddComponent<MenuButton_Reset>();
		pressed.transform.SetParent(pages.visualizeMenu.transform);
		Scene.Load();
		Scene.Run();
		Assert.False(pages.productMenu.activeSelf);

		Scene.Point(arrow);
		Assert.True(arrow.hovering.activeSelf);
		// The arrow stays hovered, so the first pull must show the product page and hide the
		// visualise page, and the second must swap them back.
		Scene.Pull();
		Assert.True(pages.productMenu.activeSelf);
		Assert.False(pages.visualizeMenu.activeSelf);
		Scene.Pull();
		Assert.True(pages.visualizeMenu.activeSelf);
		Assert.False(pages.productMenu.activeSelf);
		// The pressed button's page was hidden and shown again, and it must have come back
		// inactive.
		Assert.False(pressed.isActive);
	}

	[Fact]
	public void ButtonsRevealOrHideTheirObjects()
	{
		Scene.New();
		Scene.Ctrl();
		MenuButton reveal = Scene.Button();
		MenuButton_RevealHide revealing = reveal.gameObject.AddComponent<MenuButton_RevealHide>();
		revealing.objects = Scene.Obj();
		MenuButton hide = Scene.Button();
		MenuButton_RevealHide hiding = hide.gameObject.AddComponent<MenuButton_RevealHide>();
		hiding.objects = Scene.Obj();
		hiding.unHideFirst = false;
		Scene.Load();
		// With unHideFirst left as it is the revealed object must start hidden; set to false, the
		// other object must start shown; one click on each then swaps both.
		Scene.Run();
		Assert.False(revealing.objects.activeSelf);
		Assert.True(hiding.objects.activeSelf);

		Scene.Click(reveal);
		Scene.Click(hide);
		Assert.True(revealing.objects.activeSelf);
		Assert.False(hiding.objects.activeSelf);
	}

	[Fact]
	public void AButtonShiftsTheSceneAndBack()
	{
		Scene.New();
		Scene.Ctrl();
		MenuButton button = Scene.Button();
		MenuButton_MoveUser move = button.gameObject.AddComponent<MenuButton_MoveUser>();
		move.sceneShift = Scene.Obj("World");
		move.sceneShift.transform.position = new Vector3(1, 2, 3);
		move.shiftAmount = 3;
		Scene.Load();
		Scene.Click(button);
		// A shiftAmount of 3 moves x from 1 to 1 - 3 = -2 on the first click; the second click
		// must move it back to exactly (1, 2, 3).
		Assert.Equal(new Vector3(-2, 2, 3), move.sceneShift.transform.position);
		Scene.Click(button);
		Assert.Equal(new Vector3(1, 2, 3), move.sceneShift.transform.position);
	}

	[Fact]
	public void TheCloseButtonTurnsItselfAndTheProductInfoOff()
	{
		Scene.New();
		Scene.Ctrl();
		MenuButton info = Scene.Button(active: true);
		MenuButton close = Scene.Button();
		close.gameObject.AddComponent<MenuButton_ProductInfoClose>().parentButton = info.gameObject;
		Scene.Load();
		Scene.Click(close);
		// Clicking close must leave both close and the info button it names as parentButton
		// inactive.
		Assert.False(close.isActive || info.isActive);
	}

	/// <summary>
	/// Marks vis as a vis button, builds a Legend_Ctrl with three materials, a holder, a legend
	/// with a MeshRenderer and the head and rig it follows, then loads the scene, so callers only
	/// set positions and choices after it.
	/// </summary>
	static Legend_Ctrl Legend(MenuButton vis)
	{
		vis.isVis = true;
		Legend_Ctrl legend = Scene.Add<Legend_Ctrl>();
		legend.legendMats = new[] { new Material(), new Material(), new Material() };
		legend.legendHolder = Scene.Obj();
		legend.legend = Scene.Obj();
		legend.legend.AddComponent<MeshRenderer>();
		legend.playerReference = Scene.Obj("Head");
		legend.playerHub = Scene.Obj("Rig");
		Scene.Load();
		return legend;
	}

	[Fact]
	public void TheLegendShowsForTheActiveVisButtonAndFollowsThePlayer()
	{
		Scene.New();
		Scene.Ctrl();
		MenuButton vis = Scene.Button();
		Legend_Ctrl legend = Legend(vis);
		legend.playerReference.transform.position = new Vector3(1, 2, 3);
		legend.playerReference.transform.rotation = Quaternion.Euler(10, 90, 0);
		legend.playerHub.transform.position = new Vector3(0, 5, 0);
		SceneCtrl.visType = 0;
		Scene.Run();
		// The vis button is not active yet, so the legend holder must stay hidden.
		Assert.False(legend.legendHolder.activeSelf);

		Scene.Click(vis);
		Assert.True(legend.legendHolder.activeSelf);
		Assert.Same(legend.legendMats[0], legend.legend.GetComponent<MeshRenderer>().material);
		// Head at (1, 2, 3) and rig at (0, 5, 0) must give (1, 5, 3): x and z from the head,
		// height from the rig.
		Assert.Equal(new Vector3(1, 5, 3), legend.transform.position);
		// The head's Euler(10, 90, 0) must come out as (0, 90, 0), keeping only the turn about the
		// vertical axis.
		Assert.Equal(new Vector3(0, 90, 0), legend.transform.eulerAngles);
	}

	[Fact]
	public void LegendMaterialSkipsSmokeAndKeepsItselfOutOfRange()
	{
		Scene.New();
		Scene.Ctrl();
		Legend_Ctrl legend = Legend(Scene.Button(active: true));
		SceneCtrl.visType = 3;
		Scene.Run();
		// visType 3 must pick legendMats[2], as visType 0 picked legendMats[0] in the test above.
		Assert.Same(legend.legendMats[2], legend.legend.GetComponent<MeshRenderer>().material);
		SceneCtrl.visType = 9;
		Scene.Run();
		// visType 9 must leave the last material and the shown holder as they were.
		Assert.Same(legend.legendMats[2], legend.legend.GetComponent<MeshRenderer>().material);
		Assert.True(legend.legendHolder.activeSelf);
		SceneCtrl.visType = 2;
		Scene.Run();
		// visType 2 must hide the holder.
		Assert.False(legend.legendHolder.activeSelf);
	}
}
