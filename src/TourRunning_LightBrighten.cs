/*
 * Drives one light for a tour stop: Awake sets its intensity to lightHigh, and the countdown
 * starts once the TourSection allows during-actions.
 */
using UnityEngine;

/// <summary>
/// Once timeDelay has passed, raises intensity from lightLow at 1 per second until it reaches
/// lightHigh.
/// </summary>
public class TourRunning_LightBrighten : MonoBehaviour
{
	private TourSection tourSection;
	private bool actionsHaveStarted;
	public float timeDelay;
	public float lightHigh = 1;
	public float lightLow;
	public Light lightReference;
	private Light lt;
	private bool canBrighten;

	void Awake()
	{
		tourSection = GetComponent<TourSection>();
		// Reads the Light component from the object that holds lightReference.
		lt = lightReference.GetComponent<Light>();
		lt.intensity = lightHigh;
	}

	void Update()
	{
		if (tourSection.duringActionCanStart && !actionsHaveStarted)
		{
			actionsHaveStarted = true;
		}

		if (actionsHaveStarted)
		{
			if (timeDelay > 0)
			{
				timeDelay -= Time.deltaTime;
			}
			else if (timeDelay <= 0)
			{
				canBrighten = true;
			}
		}

		if (canBrighten && lightLow < lightHigh)
		{
			// lightLow itself is the running intensity; with lightLow 0, lightHigh 1 and a 0.02 s
			// frame, the first step sets the intensity to 0.02, below the lightHigh set in Awake.
			lightLow += Time.deltaTime * 1f;
			if (lightLow < lightHigh)
			{
				lt.intensity = lightLow;
			}
			else if (lightLow >= lightHigh)
			{
				lt.intensity = lightHigh;
			}
		}
	}
}
