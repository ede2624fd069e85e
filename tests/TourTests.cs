using UnityEngine;
using Xunit;

public class TourTests
{
	[Fact]
	public void NextSectionPlaysAfterTheCountdownAndAPadClick()
	{
		Scene.New();
		SceneCtrl ctrl = Scene.Ctrl();
		TourSection first = Scene.Section(1);
		TourProgress_Blink blink = first.gameObject.AddComponent<TourProgress_Blink>();
		blink.player = Scene.Obj("Rig");
		blink.blinkTarget = Scene.Obj("Stop");
		blink.blinkTarget.transform.position = new Vector3(4, 0, 2);
		TourSection second = Scene.Section(1);
		TourGuide guide = Scene.Tour(first, second);
		Scene.Load();

		Scene.Run();
		Assert.True(guide.GetComponent<AudioSource>().isPlaying);
		Assert.Same(first.tourAudio, guide.GetComponent<AudioSource>().clip);
		Scene.Pad();
		Assert.False(second.gameObject.activeSelf);
		Assert.False(ctrl.clickPadPromptSet.activeSelf);

		Scene.Run(2);
		Assert.True(ctrl.clickPadPromptSet.activeSelf);
		Assert.False(second.gameObject.activeSelf);
		Scene.Pad();
		Assert.Equal(new Vector3(4, 0, 2), blink.player.transform.position);
		Assert.True(second.gameObject.activeSelf && second.isPlaying);
		Assert.False(first.gameObject.activeSelf);
		Assert.Same(second.tourAudio, guide.GetComponent<AudioSource>().clip);
	}
}
