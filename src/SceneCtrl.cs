/*
 * Holds scene-wide state in static fields that other components read and write, and Awake resets
 * them from inspector values each time the scene starts, since statics outlive a scene load. Each
 * frame Update works out streamsActive and contoursActive from the selected map, system, mode and
 * vis types and the isActive flags of the current menu buttons. It also swaps materials on the
 * colour-switch objects when systemMaterialTracker changes, shows blinkMap while a grip is held,
 * and copies the trigger, menu and pad states of both controllers into static flags.
 */
using UnityEngine;

public class SceneCtrl : MonoBehaviour
{
	/// <summary>
	/// -1 means nothing is selected; Update only considers streams or contours once both
	/// mapLocation and systemType are 0 or more.
	/// </summary>
	public static int systemType = -1;
	public static int modeType = -1;
	public static int visType = -1;
	public static int mapLocation = -1;
	public static int colourSwitch = 4;
	public bool hasTutorialImage;
	public GameObject tutorialImage;

	public GameObject blinkMap;
	public static GameObject vivePlayer;
	public GameObject controllerLeft;
	public GameObject controllerRight;
	public static bool vivePadClicked;
	public static GameObject clickPadPrompt;
	public GameObject clickPadPromptSet;

	public static int systemSceneTracker;

	public GameObject[] colourSwitchObjects;
	public Material[] systemMaterials;
	/// <summary>
	/// Index into systemMaterials; when it changes, Update puts that material on every renderer in
	/// colourSwitchObjects.
	/// </summary>
	public static int systemMaterialTracker;
	/// <summary>
	/// Last index applied; it starts at 0, so a tracker value of 0 causes no swap and the objects
	/// keep their own materials.
	/// </summary>
	private int systemMatCheck;

	public static bool triggerPulled;
	public static bool menuClicked;
	public static bool streamsActive;
	public static bool contoursActive;

	public static GameObject activeHUB;
	public GameObject startHUB;

	public float scaleSet = 1.0f;
	public static float scaleShift;

	public float timeDelaySet = 0.0125f;
	public static float timeDelay;

	public static Color cHigh;
	public Color cHighSet;
	public static Color cMidHigh;
	public Color cMidHighSet;
	public static Color cMid;
	public Color cMidSet;
	public static Color cLow;
	public Color cLowSet;	

	public static GameObject activeSystemButton;
	public GameObject startSystemButton;

	public static GameObject activeModeButton;
	public GameObject startModeButton;

	public static GameObject activeVisButton;
	public GameObject startVisButton;

	public static GameObject activeMapButton;
	public bool mapOverride;

	public bool velocityScaleOverideSet;
	public static bool velocityScaleOveride;

	/// <summary>
	/// Starts at -1 so the first frame with a valid mapLocation also counts as a change and holds
	/// streams off for that frame.
	/// </summary>
	private int mapLocationCheck = -1;

	void Awake()
	{
		systemSceneTracker = 0;
		systemMaterialTracker = 0;
		clickPadPrompt = clickPadPromptSet;
		velocityScaleOveride = velocityScaleOverideSet;
		triggerPulled = false;
		menuClicked = false;
		vivePadClicked = false;
		streamsActive = false;
		contoursActive = false;

		systemType = -1;
		modeType = -1;
		visType = -1;

		// With mapOverride, mapLocation is set to 0 so the map gate in Update passes without a map
		// being chosen.
		if (!mapOverride)
		{
			mapLocation = -1;
		}
		else if (mapOverride)
		{
			mapLocation = 0;
		}
		colourSwitch = 4;

timeDelay = timeDelaySet;
activeSystemButton = startSystemButton;
activeModeButton = startModeButton;
activeVisButton = startVisButton;
activeHUB = startHUB;

		vivePlayer = GameObject.FindWithTag("Player");
		blinkMap.SetActive(false);
scaleShift = scaleSet;

cHigh = cHighSet;
cMidHigh = cMidHighSet;
cMid = cMidSet;
cLow = cLowSet;
	}

	void Update()
	{
		if (hasTutorialImage)
		{
			if (triggerPulled || vivePadClicked)
			{
				tutorialImage.SetActive(false);
			}
		}

		if (activeHUB != startHUB)
		{
			startHUB = activeHUB;
		}

		if (Input.GetKeyDown(KeyCode.R))
		{
			GetComponent<SteamVR_LoadLevel>().Trigger();
		}

		// activeSystemButton and activeModeButton must be non-null here, and both buttons must be
		// active before any stream or contour can show.
		if (mapLocation >= 0 && systemType >= 0 && activeSystemButton.GetComponent<MenuButton>().isActive && activeModeButton.GetComponent<MenuButton>().isActive)
		{
			// Contours need visType 1 or 3 and above, plus an active vis button; for example,
			// visType 3 sets contoursActive, while 0 and 2 clear it.
			if (visType > 0 && visType != 2 && activeVisButton.GetComponent<MenuButton>().isActive && activeSystemButton.GetComponent<MenuButton>().isActive && activeModeButton.GetComponent<MenuButton>().isActive)
			{
				contoursActive = true;
			}
			else
			{
				contoursActive = false;
			}

			// Streams need visType 0 or 2, an active vis button, and then either mapOverride or an
			// active map button; activeMapButton must be set whenever mapOverride is off.
			if (visType == 0 || visType == 2)
			{
				if (activeVisButton.GetComponent<MenuButton>().isActive)
				{
					if (mapOverride)
					{
						streamsActive = true;
					}
					else if (!mapOverride && activeMapButton.GetComponent<MenuButton>().isActive)
					{
						streamsActive = true;
					}
					else
					{
						streamsActive = false;
					}
				}
				else
				{
					streamsActive = false;
				}
			}
			else
			{
				streamsActive = false;
			}

			// A map change forces streams off and records the new location; for example,
			// mapLocation going from 0 to 1 gives one frame with streamsActive false before the
			// next frame works it out again.
			if (mapLocationCheck != mapLocation)
			{
				streamsActive = false;
				mapLocationCheck = mapLocation;
			}
		}
		else
		{
			streamsActive = false;
			contoursActive = false;
		}

		if (systemMatCheck != systemMaterialTracker && colourSwitchObjects.Length > 0)
		{
			systemMatCheck = systemMaterialTracker;
			for (int i = 0; i < colourSwitchObjects.Length; i++)
			{
				// systemMaterialTracker must be a valid index into systemMaterials, and each
				// object needs a MeshRenderer.
				colourSwitchObjects[i].GetComponent<MeshRenderer>().material = systemMaterials[systemMatCheck];
			}
		}		

		// blinkMap shows while either controller is gripped and hides once both are released.
		if (controllerLeft.GetComponent<SteamVR_TrackedController>().gripped || controllerRight.GetComponent<SteamVR_TrackedController>().gripped)
		{
			blinkMap.SetActive(true);
		}
		else if (!controllerLeft.GetComponent<SteamVR_TrackedController>().gripped && !controllerRight.GetComponent<SteamVR_TrackedController>().gripped)
		{
			blinkMap.SetActive(false);
		}

		// triggerPulled, menuClicked and vivePadClicked follow the held state of either controller,
		// not single presses.
		if (controllerLeft.GetComponent<SteamVR_TrackedController>().triggerPressed || controllerRight.GetComponent<SteamVR_TrackedController>().triggerPressed)
		{
			if (!triggerPulled)
			{
				triggerPulled = true;
			}
		}
		else
		{
			triggerPulled = false;
		}

		if (controllerLeft.GetComponent<SteamVR_TrackedController>().menuPressed || controllerRight.GetComponent<SteamVR_TrackedController>().menuPressed)
		{
			if (!menuClicked)
			{
				menuClicked = true;
			}
		}
		else
		{
			menuClicked = false;
		}

		if (controllerLeft.GetComponent<SteamVR_TrackedController>().padPressed || controllerRight.GetComponent<SteamVR_TrackedController>().padPressed)
		{
			if (!vivePadClicked)
			{
				vivePadClicked = true;
			}
		}
		else
		{
			vivePadClicked = false;
		}
	}
}
