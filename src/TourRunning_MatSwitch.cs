/*
 * Puts matOne on objectRef's renderer in Awake. Once its TourSection allows during-actions, it
 * waits timeDelay seconds and replaces matOne with matTwo, doing this swap only once per
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourRunning_MatSwitch : MonoBehaviour
{
	private TourSection tourSection;
	private bool actionsHaveStarted;
	public float timeDelay;
	public GameObject objectRef;
	public Material matOne;
	public Material matTwo;

	void Awake()
	{
		tourSection = GetComponent<TourSection>();
		objectRef.GetComponent<MeshRenderer>().material = matOne;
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

		objectRef.GetComponent<MeshRenderer>().material = matTwo;
	}
}
