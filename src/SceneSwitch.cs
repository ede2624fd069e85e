/*
 * Shows a hover marker while a Pointer-tagged collider is inside this trigger, and loads the level
 * once through SteamVR_LoadLevel if the shared trigger flag is set during that hover.
 */
using UnityEngine;

public class SceneSwitch : MonoBehaviour
{
	public GameObject hovering;
	private bool isCollided;
	private bool hasClicked;

	void Awake()
	{
		hovering.SetActive(false);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Pointer" && !isCollided)
		{
			hovering.SetActive(true);
			isCollided = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		// Any collider leaving clears the hover, whatever its tag.
		hovering.SetActive(false);
		isCollided = false;
	}

	void Update()
	{
		if (isCollided && SceneCtrl.triggerPulled && !hasClicked)
		{
			hasClicked = true;
			GetComponent<SteamVR_LoadLevel>().Trigger();
		}
	}
}
