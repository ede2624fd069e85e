/*
 * Hides the end-of-tour fade and text at start. While its TourSection's endActionCanStart flag is
 * true, it activates the fade object, sets fadeIn and starts a coroutine that shows the text after
 * five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourProgress_FadeToBlack : MonoBehaviour
{
	private TourSection tourSection;
	public GameObject endOfTourFade;
	public bool fadeIn;
	public GameObject endOfTourText;
	public bool isMainProgress = true;

	void Start()
	{
		tourSection = GetComponent<TourSection>();
		endOfTourFade.SetActive(false);
		endOfTourText.SetActive(false);
	}
	
	void Update()
	{
		if (tourSection.endActionCanStart)
		{
			StartCoroutine(TextDelay());
			endOfTourFade.SetActive(true);
			fadeIn = true;
		}
	}

	public IEnumerator TextDelay()
	{
		yield return new WaitForSeconds(5);
		endOfTourText.SetActive(true);
		yield return null;
	}
}
