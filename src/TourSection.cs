/*
 * Holds one tour stop's state, which TourGuide and the TourRunning and TourProgress components
 * read and set. While isPlaying, it counts progressCountDown down and allows during-actions. After
 * the countdown, a pad click allows the end action; for audio-only stops, the click also marks it
 * complete.
 */
using UnityEngine;

public class TourSection : MonoBehaviour
{
	public AudioClip tourAudio;
	public bool isJustAudio;
	public float progressCountDown;
	public bool isPlaying;
	public bool duringActionCanStart;
	public bool endActionCanStart;
	public bool endActionComplete;

	void Update()
	{
		if (endActionComplete)
		{
			duringActionCanStart = false;
		}

		if (isPlaying && progressCountDown >= 0)
		{
			progressCountDown -= Time.deltaTime;
			duringActionCanStart = true;
		}

		if (isPlaying && progressCountDown <= 0 && SceneCtrl.vivePadClicked)
		{
			if (!isJustAudio)
			{
				endActionCanStart = true;
			}
			else if (isJustAudio)
			{
				endActionCanStart = true;
				endActionComplete = true;
			}
		}
	}

	public virtual void TourAction()
	{
		endActionCanStart = true;
	}
}
