/*
 * Sets the light to lightHigh in Awake. Once its TourSection allows during-actions and timeDelay
 * has counted down, it lowers the intensity by 0.5 per second until it is no longer above
 * lightLow.
 */
using UnityEngine;

public class TourRunning_LightDim : MonoBehaviour
{
	private TourSection tourSection;
	private bool actionsHaveStarted;
	public float timeDelay;
	public float lightHigh = 1;
	public float lightLow;
	public Light lightReference;
	private Light lt;
	private bool canDim;

	void Awake()
	{
		tourSection = GetComponent<TourSection>();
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
				canDim = true;
			}
		}

		if (canDim && lightHigh > lightLow)
		{
			// lightHigh itself is lowered; going from 1 to 0 takes about two seconds, and the last
			// step can end slightly below lightLow.
			lightHigh -= Time.deltaTime * 0.5f;
			lt.intensity = lightHigh;
		}
	}
}
