/*
 * Once its TourSection allows during-actions, waits timeDelay seconds and then sets
 * moveableObject's world position to (x, y, z) in a single jump with no interpolation, leaving
 * rotation unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourRunning_ObjectMove : MonoBehaviour
{
	public float x;
	public float y;
	public float z;
	public GameObject moveableObject;
	private TourSection tourSection;
	private bool actionsHaveStarted;
	public float timeDelay;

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
		moveableObject.transform.position = new Vector3(x, y, z);
	}
}
