/*
 * Once its TourSection allows during-actions, waits timeDelay seconds, then sets isActive on
 * buttonToActivate's MenuButton to true, or to false when deActivate is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourRunning_ButtonActivation : MonoBehaviour
{
	private TourSection tourSection;
	public GameObject buttonToActivate;
	private bool actionsHaveStarted;
	public float timeDelay;
	public bool deActivate;

	void Awake()
	{
		tourSection = GetComponent<TourSection>();
	}

	void Update()
	{
		if (tourSection.duringActionCanStart && !actionsHaveStarted)
		{
			// Latching actionsHaveStarted starts the coroutine only once, although
			// duringActionCanStart stays true for many frames.
			actionsHaveStarted = true;
			StartCoroutine(RunningActions());
		}
	}

	public IEnumerator RunningActions()
	{
		yield return new WaitForSeconds(timeDelay);

		if (!deActivate)
		{
			buttonToActivate.GetComponent<MenuButton>().isActive = true;
		}
		else if (deActivate)
		{
			buttonToActivate.GetComponent<MenuButton>().isActive = false;
		}
	}
}
