/*
 * Keeps animatedObject's Animator disabled from Awake. Once its TourSection allows during-actions,
 * it waits timeDelay seconds and enables the Animator, so the animation starts only at that point
 * in the tour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourRunning_ActivateAnimation : MonoBehaviour
{
	private TourSection tourSection;
	private bool actionsHaveStarted;
	public float timeDelay;
	public GameObject animatedObject;

	void Awake()
	{
		animatedObject.GetComponent<Animator>().enabled = false;
	}

	void Start()
	{
		tourSection = GetComponent<TourSection>();
	}

	void Update()
	{
		if (tourSection.duringActionCanStart && !actionsHaveStarted)
		{
			// Latched so the coroutine starts only once while the section's flag stays true.
			actionsHaveStarted = true;
			StartCoroutine(RunningActions());
		}
	}

	public IEnumerator RunningActions()
	{
		yield return new WaitForSeconds(timeDelay);
		animatedObject.GetComponent<Animator>().enabled = true;
	}
}
