/*
 * Hides objectToFadeIn in Awake. Once its TourSection allows during-actions and timeDelay seconds
 * have passed, it runs a fade staged by fadeProgress: 1 raises the material alpha by alphaStep per
 * second up to alphaCap, 0 holds for hilightPause seconds, 2 lowers it to zero, and 3 hides the
 * object and stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourRunning_FadeIn : MonoBehaviour
{
	public string effectedAsset;
	private TourSection tourSection;
	private bool actionsHaveStarted;
	public float timeDelay;
	public float alphaCap = 1;
	public float alphaStep = 0.5f;
	public float hilightPause;
	public GameObject objectToFadeIn;
	private Material fadingMat;
	private Color color;
	/// <summary>
	/// Starts at 0, so the fade begins fully transparent whatever alpha the material had.
	/// </summary>
	private float startOpacity;
	private bool canFade;
	private int fadeProgress;

	void Awake()
	{
		tourSection = GetComponent<TourSection>();
		objectToFadeIn.SetActive(false);
		fadingMat = objectToFadeIn.GetComponent<MeshRenderer>().material;
		color = fadingMat.color;
	}

	void Update()
	{
		if (tourSection.duringActionCanStart && !actionsHaveStarted)
		{
			actionsHaveStarted = true;
			StartCoroutine(RunningActions());
		}

		if (canFade)
		{
			// With alphaStep 0.5 and alphaCap 1, the cap is reached after about two seconds; the
			// last step can overshoot slightly.
			if (startOpacity >= alphaCap && fadeProgress == 1)
			{
				// Stage 0 is a hold: no branch below changes alpha until HilightPause sets stage
				// 2.
				fadeProgress = 0;
				StartCoroutine(HilightPause());
			}

			if (startOpacity <= 0 && fadeProgress == 2)
			{
				fadeProgress = 3;
			}

			if (fadeProgress == 1)
			{
				startOpacity += alphaStep * Time.deltaTime;
				color.a = startOpacity;
				fadingMat.color = color;
			}
			else if (fadeProgress == 2)
			{
				startOpacity -= alphaStep * Time.deltaTime;
				color.a = startOpacity;
				fadingMat.color = color;
			}
			else if (fadeProgress == 3)
			{
				canFade = false;
				objectToFadeIn.SetActive(false);
			}
		}
	}
	
	public IEnumerator RunningActions()
	{
		yield return new WaitForSeconds(timeDelay);
		canFade = true;
		fadeProgress = 1;
		objectToFadeIn.SetActive(true);
	}

	public IEnumerator HilightPause()
	{
		yield return new WaitForSeconds(hilightPause);
		fadeProgress = 2;
	}
}
