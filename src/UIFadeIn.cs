/*
 * Raises this object's UI Image, tinted black, from alpha 0 toward 1 at 0.5 per second, reaching
 * full opacity after about two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFadeIn : MonoBehaviour
{
	private float alphaReference;
	private bool hasFaded;
	public GameObject tourFinalStop;
	private TourProgress_FadeToBlack finalStop;
	private bool isFading = true;

	void Start()
	{
		finalStop = tourFinalStop.GetComponent<TourProgress_FadeToBlack>();
	}

	void Update()
	{
		if (alphaReference < 1)
		{
			alphaReference += Time.deltaTime * 0.5f;
			GetComponent<Image>().color = new Color(0, 0, 0, alphaReference);
		}
	}
}
