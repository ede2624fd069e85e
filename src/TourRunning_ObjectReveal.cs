/*
 * Once its TourSection allows during-actions, waits timeDelay seconds and then activates
 * hiddenObject. The actionsHaveStarted latch keeps this to a single run of the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourRunning_ObjectReveal : MonoBehaviour
{
	private TourSection tourSection;
	private bool actionsHaveStarted;
	public float timeDelay;
	public GameObject hiddenObject;

	void Awake()
	{
		tourSection = GetComponent<TourSection>();
	}

	void Update()
	{
		if (tourSection.duringActionCanStart && !actionsHaveStarted)
		{
			actionsHaveStarted = true;
			StartCoroutine(RunningActions());
		}
	}

	public IEnumerator RunningActions()
	{
		yield return new WaitForSeconds(timeDelay);
		hiddenObject.SetActive(true);
	}
}
