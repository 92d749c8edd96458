/*
 * Main menu tests lay out MainMenuGUI with a Sound preference and click the Campaign button by its
 * label. With Sound 0 the click sound plays once as a one-shot. With Sound 1 the AudioSource is
 * disabled and nothing plays. Both cases load SelectMission.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	static MainMenuGUI Menu(int sound)
	{
		Scene.New("MainMenu");
		PlayerPrefs.SetInt("Sound", sound);
		GameObject go = new GameObject("MainMenu");
		go.AddComponent<AudioSource>();
		MainMenuGUI menu = Scene.Layout(go.AddComponent<MainMenuGUI>());
		menu.sound = new AudioClip();
		Host.Frame(0.1f);
		Assert.True(Scene.Drew("Main Menu"));
		return menu;
	}

	[Fact]
	public void CampaignLoadsTheMissionSelectWithTheClickSound()
	{
		MainMenuGUI menu = Menu(0);
		AudioSource audio = menu.GetComponent<AudioSource>();
		Scene.Click("Campaign");
		Assert.Equal("SelectMission", Application.loadedLevelName);
		Assert.Equal(new[] { menu.sound }, audio.OneShots);
	}

	[Fact]
	public void CampaignWithSoundOffDisablesTheAudioAndPlaysNothing()
	{
		AudioSource audio = Menu(1).GetComponent<AudioSource>();
		Scene.Click("Campaign");
		Assert.Equal("SelectMission", Application.loadedLevelName);
		Assert.False(audio.enabled);
		Assert.Empty(audio.OneShots);
	}
}
