/*
 * Once its TourSection allows during-actions, counts down two timers each frame. After timeDelay
 * runs out, a pad click loads the level through SteamVR_LoadLevel; after autoJumpTimeDelay runs
 * out, the level loads with no input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourProgress_SceneChange : MonoBehaviour
{
	private TourSection tourSection;
	private bool actionsHaveStarted;
	public float timeDelay;
	public float autoJumpTimeDelay;

	void Awake()
	{
		tourSection = GetComponent<TourSection>();
	}

	void Update()
	{
		if (tourSection.duringActionCanStart && !actionsHaveStarted)
		{
			actionsHaveStarted = true;
		}

		if (actionsHaveStarted)
		{
			// Both timers keep falling past zero; for example, timeDelay 3 and autoJumpTimeDelay
			// 10 let a click load after 3 s and force a load at 10 s.
			timeDelay -= Time.deltaTime;
			autoJumpTimeDelay -= Time.deltaTime;
		}

		if (timeDelay <= 0 && SceneCtrl.vivePadClicked)
		{
			GetComponent<SteamVR_LoadLevel>().Trigger();
		}

		if (autoJumpTimeDelay <= 0)
		{
			GetComponent<SteamVR_LoadLevel>().Trigger();
		}
	}

	public IEnumerator RunningActions()
	{
		yield return new WaitForSeconds(timeDelay);
	}
}
