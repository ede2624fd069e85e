/*
 * Pulses this object's UI Image, tinted white, between alpha 0.9 and 0.125 at 0.5 per second.
 * hasFaded picks the direction, flipping to fade in at 0.125 and back to fade out at 0.9, so each
 * leg takes about 1.55 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFade : MonoBehaviour
{
	private bool hasFaded;
	private float alphaReference = 0.9f;
	private bool isFading = true;

	void Update()
	{
		if (alphaReference > 0.125f && !hasFaded)
		{
			isFading = true;
		}

		if (alphaReference <= 0.125f && !hasFaded)
		{
			hasFaded = true;
			isFading = false;
		}

		if (alphaReference < 0.9f && hasFaded)
		{
			isFading = false;
		}

		if (alphaReference >= 0.9f && hasFaded)
		{
			hasFaded = false;
			isFading = true;
		}

		if (!hasFaded && isFading)
		{
			alphaReference -= Time.deltaTime * 0.5f;
			GetComponent<Image>().color = new Color(1, 1, 1, alphaReference);
		}

		if (hasFaded && !isFading)
		{
			alphaReference += Time.deltaTime * 0.5f;
			GetComponent<Image>().color = new Color(1, 1, 1, alphaReference);
		}
	}
}
