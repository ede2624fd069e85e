/*
 * Checks the guided tour. A TourGuide plays its sections' clips through one AudioSource and moves
 * to the next section on a pad click, once the section's countdown has shown the prompt. Actions
 * on a section's object run either after their delay while it plays, or when it ends on the click.
 * A starter click or a just-audio section changes when clicks count. Each test builds a scene with
 * Scene helpers, loads it, runs frames and clicks, and checks objects, lights, materials, fades
 * and level load requests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TourTests
{
	[Fact]
	public void NextSectionPlaysAfterTheCountdownAndAPadClick()
	{
		Scene.New();
		SceneCtrl ctrl = Scene.Ctrl();
		TourSection first = Scene.Section(1);
		// The blink action moves the player rig onto the target when the section ends on a click.
		TourProgress_Blink blink = first.gameObject.AddComponent<TourProgress_Blink>();
		blink.player = Scene.Obj("Rig");
		blink.blinkTarget = Scene.Obj("Stop");
		blink.blinkTarget.transform.position = new Vector3(4, 0, 2);
		TourSection second = Scene.Section(1);
		TourGuide guide = Scene.Tour(first, second);
		Scene.Load();

		// One frame starts the first section's clip on the guide's AudioSource.
		Scene.Run();
		Assert.True(guide.GetComponent<AudioSource>().isPlaying);
		Assert.Same(first.tourAudio, guide.GetComponent<AudioSource>().clip);
		// A click before the countdown ends is ignored: the next section stays off and no prompt
		// shows.
		Scene.Pad();
		Assert.False(second.gameObject.activeSelf);
		Assert.False(ctrl.clickPadPromptSet.activeSelf);

		// Two more frames end the countdown and show the pad prompt. Only then does a click move
		// the rig, switch sections and swap the clip.
		Scene.Run(2);
		Assert.True(ctrl.clickPadPromptSet.activeSelf);
		Assert.False(second.gameObject.activeSelf);
		Scene.Pad();
		Assert.Equal(new Vector3(4, 0, 2), blink.player.transform.position);
		Assert.True(second.gameObject.activeSelf && second.isPlaying);
		Assert.False(first.gameObject.activeSelf);
		Assert.Same(second.tourAudio, guide.GetComponent<AudioSource>().clip);
	}

	[Fact]
	public void AStarterClickStartsTheTourAndAJustAudioSectionEndsOnTheClickAlone()
	{
		Scene.New();
		SceneCtrl ctrl = Scene.Ctrl();
		TourSection first = Scene.Section(0.5f, justAudio: true), last = Scene.Section(0.5f, justAudio: true);
		TourGuide guide = Scene.Tour(first, last);
		// needsStarterClick holds the tour at the prompt until the first click, which starts the
		// first section and hides the prompt.
		guide.needsStarterClick = true;
		Scene.Load();
		Scene.Run(3);
		Assert.True(ctrl.clickPadPromptSet.activeSelf);
		Assert.False(guide.tourStarted || first.isPlaying);

		Scene.Pad();
		Assert.True(guide.tourStarted && first.isPlaying);
		Assert.False(ctrl.clickPadPromptSet.activeSelf);
		// Just-audio sections end on a click alone, so one frame and a click bring up the last
		// section.
		Scene.Run();
		Scene.Pad();
		Assert.True(last.isPlaying && last.gameObject.activeSelf);

		// A click on the last section turns it off and stops the audio, and no prompt appears
		// afterwards.
		Scene.Run(2);
		Scene.Pad();
		Assert.False(last.gameObject.activeSelf || guide.GetComponent<AudioSource>().isPlaying);
		Scene.Run(3);
		Assert.False(ctrl.clickPadPromptSet.activeSelf);
	}

	[Fact]
	public void ActionsDuringASectionRunAfterTheirDelay()
	{
		Scene.New();
		Scene.Ctrl();
		// Every action sits on the section's own object, so they all run while that section plays.
		TourSection section = Scene.Section(10);
		GameObject stop = section.gameObject;
		GameObject hidden = Scene.Obj(), shown = Scene.Obj(), moved = Scene.Obj(), painted = Scene.Obj(), animated = Scene.Obj(), faded = Scene.Obj();
		hidden.SetActive(false);
		(Material one, Material two) = (painted.AddComponent<MeshRenderer>().material = new Material(), new Material());
		animated.AddComponent<Animator>();
		faded.AddComponent<MeshRenderer>().material = new Material();
		MenuButton button = Scene.Button();
		Light dimmed = Scene.Add<Light>(), brightened = Scene.Add<Light>();
		stop.AddComponent<TourRunning_ObjectReveal>().hiddenObject = hidden;
		stop.AddComponent<TourRunning_ObjectHide>().hideableObject = shown;
		TourRunning_ObjectMove move = stop.AddComponent<TourRunning_ObjectMove>();
		(move.moveableObject, move.x, move.y, move.z) = (moved, 1, 2, 3);
		TourRunning_MatSwitch mat = stop.AddComponent<TourRunning_MatSwitch>();
		(mat.objectRef, mat.matOne, mat.matTwo) = (painted, one, two);
		stop.AddComponent<TourRunning_ActivateAnimation>().animatedObject = animated;
		stop.AddComponent<TourRunning_ButtonActivation>().buttonToActivate = button.gameObject;
		stop.AddComponent<TourRunning_Streamlines>().sceneVisSet = 2;
		stop.AddComponent<TourRunning_LightDim>().lightReference = dimmed;
		stop.AddComponent<TourRunning_LightBrighten>().lightReference = brightened;
		TourRunning_FadeIn fade = stop.AddComponent<TourRunning_FadeIn>();
		(fade.objectToFadeIn, fade.hilightPause) = (faded, 1);
		foreach (MonoBehaviour action in new MonoBehaviour[] { stop.GetComponent<TourRunning_ObjectReveal>(), stop.GetComponent<TourRunning_ObjectHide>(), move, mat,
			stop.GetComponent<TourRunning_ActivateAnimation>(), stop.GetComponent<TourRunning_ButtonActivation>(), stop.GetComponent<TourRunning_Streamlines>(),
			stop.GetComponent<TourRunning_LightDim>(), stop.GetComponent<TourRunning_LightBrighten>(), fade })
		{
			// Each action type has a public timeDelay field, set here by reflection to 1. None of
			// them has fired after three frames, and all have fired by frame seven.
			action.GetType().GetField("timeDelay").SetValue(action, 1f);
		}
		Scene.Tour(section);
		Scene.Load();
		// The brightened light starts at 0.2, set after Load, so its rise to 0.5 and then 1 is
		// measured from there.
		brightened.intensity = 0.2f;

		Scene.Run(3);
		Assert.False(hidden.activeSelf || !shown.activeSelf || faded.activeSelf || animated.GetComponent<Animator>().enabled || button.isActive);
		Assert.Same(one, painted.GetComponent<MeshRenderer>().material);
		// visType reads -1 until the streamline action sets it to 2.
		Assert.Equal((1f, 0.2f, -1), (dimmed.intensity, brightened.intensity, SceneCtrl.visType));

		Scene.Run(4);
		Assert.True(hidden.activeSelf && !shown.activeSelf && animated.GetComponent<Animator>().enabled && button.isActive);
		Assert.Equal(new Vector3(1, 2, 3), moved.transform.position);
		Assert.Same(two, painted.GetComponent<MeshRenderer>().material);
		// Dimming takes one light from 1 to 0.75, and brightening takes the other from 0.2 to 0.5.
		Assert.Equal((0.75f, 0.5f, 2), (dimmed.intensity, brightened.intensity, SceneCtrl.visType));
		Assert.True(faded.activeSelf && faded.GetComponent<MeshRenderer>().material.color.a > 0);
		// After 24 more frames the faded object is off again and the brightened light has reached
		// 1.
		Scene.Run(24);
		Assert.False(faded.activeSelf);
		Assert.Equal(1f, brightened.intensity);
	}

	// A one-stop tour whose end action runs on the pad click.
	static TourSection EndStop()
	{
		Scene.New();
		Scene.Ctrl();
		TourSection stop = Scene.Section(0);
		// The end action goes on the first of two sections, so the pad click that leaves that
		// section runs it.
		Scene.Tour(stop, Scene.Section(1));
		return stop;
	}

	[Fact]
	public void EndActionsRunOnThePadClick()
	{
		TourProgress_ParticleBurst burst = EndStop().gameObject.AddComponent<TourProgress_ParticleBurst>();
		GameObject prefabs = Scene.Obj();
		prefabs.SetActive(false);
		burst.particleBurst = Scene.Obj("Burst");
		burst.particleBurst.AddComponent<ParticleSystem>();
		// The burst prefab sits under an inactive parent, so the only ParticleSystem found after
		// the click is the spawned copy, placed at the location reference.
		burst.particleBurst.transform.SetParent(prefabs.transform);
		burst.locationReference = Scene.Obj();
		burst.locationReference.transform.position = new Vector3(1, 1, 1);
		Scene.Load();
		Scene.Run();
		Scene.Pad();
		Assert.Equal(new Vector3(1, 1, 1), Object.FindObjectsOfType<ParticleSystem>().Single().transform.position);
		// Four frames later the copy is gone and the stop itself is switched off.
		Scene.Run(4);
		Assert.Empty(Object.FindObjectsOfType<ParticleSystem>());
		Assert.False(burst.gameObject.activeSelf);

		TourProgress_FadeToBlack black = EndStop().gameObject.AddComponent<TourProgress_FadeToBlack>();
		black.endOfTourFade = Scene.Add<Image>().gameObject;
		black.endOfTourFade.AddComponent<UIFadeIn>().tourFinalStop = black.gameObject;
		black.endOfTourText = Scene.Obj();
		Scene.Load();
		Scene.Run();
		// Before the click both the fade image and the end text are hidden.
		Assert.False(black.endOfTourFade.activeSelf || black.endOfTourText.activeSelf);
		Scene.Pad();
		// Two frames after the click the image alpha is 0.375. The end text waits until the image
		// is fully opaque, 17 frames later.
		Scene.Run(2);
		Assert.Equal(0.375f, black.endOfTourFade.GetComponent<Image>().color.a);
		Assert.False(black.endOfTourText.activeSelf);
		Scene.Run(17);
		Assert.True(black.endOfTourText.activeSelf);
		Assert.Equal(1f, black.endOfTourFade.GetComponent<Image>().color.a);

		foreach (bool click in new[] { true, false })
		{
			TourProgress_SceneChange change = EndStop().gameObject.AddComponent<TourProgress_SceneChange>();
			change.gameObject.AddComponent<SteamVR_LoadLevel>().levelName = "Next";
			(change.timeDelay, change.autoJumpTimeDelay) = (1, 3);
			Scene.Load();
			Scene.Pad();
			Scene.Run(3);
			if (click)
			{
				Scene.Pad();
			}
			Assert.Equal(click, SteamVR_LoadLevel.loadRequests.Contains("Next"));
			Scene.Run(8);
			Assert.Contains("Next", SteamVR_LoadLevel.loadRequests);
		}
	}

	[Fact]
	public void FadesPulseAnImageAndFadeAMaterialOut()
	{
		Scene.New();
		Image image = Scene.Add<Image>();
		image.gameObject.AddComponent<UIFade>();
		Material material = new Material { color = new Color(1, 0, 0, 1) };
		Scene.Add<ColourFade>().gameObject.AddComponent<MeshRenderer>().material = material;
		Scene.Load();
		// After seven frames the image has faded to at most 0.125 alpha, and the material to
		// exactly 0.125.
		Scene.Run(7);
		Assert.True(image.color.a <= 0.125f);
		Assert.Equal(0.125f, material.color.a);
		// Four frames on, the image alpha is back above 0.4. The material has kept falling by 0.25
		// to -0.125, below zero.
		Scene.Run(4);
		Assert.True(image.color.a > 0.4f);
		Assert.Equal(-0.125f, material.color.a);
	}
}
