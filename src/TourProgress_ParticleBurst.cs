/*
 * When its TourSection allows the end action, spawns particleBurst once at locationReference's
 * position and rotation and destroys the copy one second later. After that, if isMainProgress is
 * set, it marks the section's end action complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourProgress_ParticleBurst : MonoBehaviour
{
	private TourSection tourSection;
	public GameObject particleBurst;
	public GameObject locationReference;
	private GameObject particleReference;
	private bool particlesSpawned;
	public bool isMainProgress = true;

	void Start()
	{
		tourSection = GetComponent<TourSection>();
	}

	void Update()
	{
		if (tourSection.endActionCanStart)
		{
			if (!particlesSpawned)
			{
				particlesSpawned = true;
				ProgressActions();
			}
			// Clears the request each time it is seen, so later frames skip this branch;
			// particlesSpawned still blocks a second burst if the flag is set again.
			tourSection.endActionCanStart = false;
		}
	}

	public void ProgressActions()
	{
		particleReference = Instantiate(particleBurst, locationReference.transform.position, locationReference.transform.rotation);
		StartCoroutine(ParticleDestroy());
	}

	public IEnumerator ParticleDestroy()
	{
		yield return new WaitForSeconds(1);
		Destroy(particleReference);
		// When isMainProgress is false, the section's completion is left unchanged here.
		if (isMainProgress)
		{
			tourSection.endActionComplete = true;
		}
		yield return null;
	}
}
