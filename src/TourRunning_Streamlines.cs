/*
 * Once its TourSection allows during-actions, waits timeDelay seconds and then writes sceneVisSet
 * into SceneCtrl.visType and streamsWillActivate into SceneCtrl.streamsActive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourRunning_Streamlines : MonoBehaviour
{
	private TourSection tourSection;
	private bool actionsHaveStarted;
	public float timeDelay;
	public int sceneVisSet;
	public bool streamsWillActivate = true;
	private bool streamsHaveSet;

	void Awake()
	{
		tourSection = GetComponent<TourSection>();
	}

	void Update()
	{
		if (tourSection.duringActionCanStart && !actionsHaveStarted)
		{
			actionsHaveStarted = true;
			if (!streamsHaveSet)
			{
				streamsHaveSet = true;
				StartCoroutine(RunningActions());
			}
		}
	}

	public IEnumerator RunningActions()
	{
		yield return new WaitForSeconds(timeDelay);

		SceneCtrl.visType = sceneVisSet;
		// SceneCtrl.Update sets streamsActive again every frame, so this value can be replaced on
		// the next frame.
		SceneCtrl.streamsActive = streamsWillActivate;

		yield return null;
	}
}
