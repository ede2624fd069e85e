/*
 * Steps through tourSections in array order. For each section, it activates the section's
 * GameObject and loads its TourSection clip into this object's AudioSource; TourPlay then starts
 * the audio and marks the section as playing. Playback begins on the first Update, or on a pad
 * click when needsStarterClick is set. Once the section's countdown runs out, the pad prompt shows
 * and tourCanProgress is set. When the section then reports endActionComplete, NextTourSection
 * stops the audio, hides the section and moves on, or marks the tour complete after the last
 * section.
 */
using UnityEngine;

public class TourGuide : MonoBehaviour
{
	public bool canProgressCheck;
	public AudioClip activeTourDescription;
	public GameObject currentTourSection;
	public GameObject[] tourSections;
	private int tourSectionCount;
	public bool tourStarted;
	public bool needsStarterClick;
	private AudioSource tourAudio;
	private bool tourCanProgress;
	private bool tourComplete;

	void Awake()
	{
		tourAudio = GetComponent<AudioSource>();
		// Runs in Awake so the first section is active and its clip loaded before Start;
		// tourSections must not be empty, since index 0 is read.
		UpdateTourSection();
	}

	void Start()
	{
		// Starts at 1 because section 0 was activated in Awake and must stay visible.
		for (int i = 1; i < tourSections.Length; i++)
		{
			tourSections[i].SetActive(false);
		}

		if (needsStarterClick)
		{
			SceneCtrl.clickPadPrompt.SetActive(true);
		}
	}

	void Update()
	{
		if (!tourStarted && !needsStarterClick)
		{
			TourPlay();
			tourStarted = true;
		}
		else if (!tourStarted && needsStarterClick && SceneCtrl.vivePadClicked)
		{
			TourPlay();
			tourStarted = true;
			SceneCtrl.clickPadPrompt.SetActive(false);
		}

		if (currentTourSection != null && tourStarted)
		{
			if (currentTourSection.GetComponent<TourSection>().isPlaying && currentTourSection.GetComponent<TourSection>().progressCountDown <= 0 && !tourComplete)
			{
				SceneCtrl.clickPadPrompt.SetActive(true);
				tourCanProgress = true;
			}
			else
			{
				SceneCtrl.clickPadPrompt.SetActive(false);
				tourCanProgress = false;
			}
		}
		
		if (tourCanProgress && currentTourSection.GetComponent<TourSection>().endActionComplete)
		{
			NextTourSection();
		}
	}

	public void UpdateTourSection()
	{
		currentTourSection = tourSections[tourSectionCount];
		if (currentTourSection != null)
		{
			currentTourSection.SetActive(true);
			activeTourDescription = currentTourSection.GetComponent<TourSection>().tourAudio;
			tourAudio.clip = activeTourDescription;
		}
	}

	public void TourPlay()
	{
		tourAudio.Play();
		if (currentTourSection != null)
		{
			currentTourSection.GetComponent<TourSection>().duringActionCanStart = true;
			currentTourSection.GetComponent<TourSection>().isPlaying = true;
		}
	}

	public void NextTourSection()
	{
		tourAudio.Stop();
		currentTourSection.SetActive(false);

		// With three sections the index goes from 0 to 1 to 2; advancing from 2 instead sets
		// tourComplete and hides the prompt.
		if (tourSectionCount < tourSections.Length - 1)
		{
			tourSectionCount += 1;
			UpdateTourSection();
			TourPlay();
		}
		else if (tourSectionCount >= tourSections.Length - 1)
		{
			tourComplete = true;
			SceneCtrl.clickPadPrompt.SetActive(false);
		}
	}

	public void EndTourSection()
	{
		tourAudio.Stop();
		currentTourSection.SetActive(false);
	}
}
