using UnityEngine;

/// <summary>
/// Once timeDelay has passed, raises intensity from lightHigh at 1 per second, never above the
/// starting lightHigh.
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
	private float lightHighSet;
	private bool canDim;

	void Awake()
	{
		tourSection = GetComponent<TourSection>();
		lt = lightReference.GetComponent<Light>();
		lt.intensity = lightHigh;
		// Keeps the starting intensity as the upper limit, because lightHigh itself is changed as
		// the ramp runs.
		lightHighSet = lightHigh;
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

		if (canDim && lightLow < lightHigh)
		{
			lightHigh += Time.deltaTime * 1f;
			if (lightHigh < lightHighSet)
			{
				lt.intensity = lightHigh;
			}
			else if (lightHigh > lightHighSet)
			{
				lt.intensity = lightHighSet;
			}
		}
	}
}
