/*
 * When its TourSection allows the end action, moves the player once to blinkTarget's position and
 * rotation, then sets the section's endActionComplete every frame from then on.
 */
using UnityEngine;

public class TourProgress_Blink : MonoBehaviour
{
	private TourSection tourSection;
	public GameObject player;
	public GameObject blinkTarget;
	public bool hasBlinked;
	public bool isMainProgress = true;

	void Start()
	{
		tourSection = GetComponent<TourSection>();
	}

	void Update()
	{
		if (tourSection.endActionCanStart && !hasBlinked)
		{
			ProgressActions();
		}

		if (hasBlinked)
		{
			tourSection.endActionComplete = true;
		}
	}

	public void ProgressActions()
	{
		player.transform.position = blinkTarget.transform.position;
		player.transform.rotation = blinkTarget.transform.rotation;
		hasBlinked = true;
	}
}
