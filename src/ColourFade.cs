/*
 * Lowers the alpha of this object's own material by 0.5 per second each frame, starting from its
 * first alpha, until the value drops below zero.
 */
using UnityEngine;

public class ColourFade : MonoBehaviour
{
	private Material fadingMat;
	private Color color;
	public float startOpacity;
	private bool isFading = true;

	void Awake()
	{
		fadingMat = GetComponent<MeshRenderer>().material;
		color = fadingMat.color;
		startOpacity = color.a;
	}

	void Update()
	{
		if (startOpacity >= 0)
		{
			startOpacity -= Time.deltaTime * 0.5f;
			color.a = startOpacity;
			fadingMat.color = color;
		}
	}
}
