/*
 * Drives the game's menu and HUD scripts frame by frame through Scene and Host, checking what each
 * frame drew, the time scale, the loaded level, PlayerPrefs and the scripts' static flags. Every
 * test reaches Scene.New, directly or through a helper, which resets the host and those flags, so
 * one case leaves nothing behind for the next. The helpers ExitDialog, Pause, Complete and Hud
 * build a scene, run a first frame and assert its opening state before returning. A click by text
 * looks in the last frame's drawing, so a frame must run before it.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void LevelMenuOpensClosesAndLoadsEachLevel()
	{
		for (int i = 1; i <= 3; i++)
		{
			Scene.New("Loading");
			// The static is set before the script exists, yet the first frame must still draw no
			// level entries.
			levelTemp.levelMenu = true;
			Scene.Layout(Scene.Add<levelTemp>("Levels"));
			Host.Frame(0.1f);
			Assert.False(Scene.Drew("Level 01"));
			// Two clicks on the "Level" button open and then close the list, and a third opens it
			// again for the pick.
			Scene.Click("Level");
			Scene.Click("Level");
			Assert.False(Scene.Drew("Level 01"));
			Scene.Click("Level");
			Scene.Click("Level 0" + i);
			Assert.Equal("Level0" + i, Application.loadedLevelName);
		}
	}

	static void ExitDialog()
	{
		Scene.New("Loading");
		Scene.Layout(Scene.Add<ExitGameGUI>("Exit"));
		Host.Frame(0.1f);
		Assert.True(Scene.Drew("Do you really want to Quit the game?"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ExitDialogQuitsGoesBackOrOpensTheStore()
	{
		ExitDialog();
		Scene.Click("Roger");
		Assert.True(Host.QuitRequested);
		Scene.Click("Commando on Mission");
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.game", Host.OpenedURL);
		Scene.Click("Negative");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		ExitDialog();
		// With the saved "loaded" value at 3, Escape leads to Level01 and not to Loading.
		PlayerPrefs.SetInt("loaded", 3);
		Host.Press(KeyCode.Escape);
		Host.Frame(0.1f);
		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void InGameExitDialogOpensAndClosesWithEscape()
	{
		Scene.New("Level01");
		Scene.Layout(Scene.Add<InExitGameGUI>("Exit"));
		Host.Frame(0.1f);
		Assert.Empty(Host.Drawn);
		Host.Press(KeyCode.Escape);
		Host.Frame(0.1f);
		Assert.True(Scene.Drew("Do you really want to Quit the game?"));
		Assert.Equal(0f, Time.timeScale);
		Host.Press(KeyCode.Escape);
		Host.Frame(0.1f);
		Assert.Empty(Host.Drawn);
		Assert.Equal(1f, Time.timeScale);
		InExitGameGUI.isQuit = true;
		// The frame draws the dialog's buttons, which the click below then looks up by text.
		Host.Frame(0.1f);
		Scene.Click("NO");
		Assert.False(InExitGameGUI.isQuit);
		InExitGameGUI.isQuit = true;
		Host.Frame(0.1f);
		Scene.Click("YES");
		Assert.True(Host.QuitRequested);
	}

	static PauseG Pause(string level)
	{
		Scene.New(level);
		new GameObject("CF-Complete-Physics-Platformer");
		PauseG pause = Scene.Layout(Scene.Add<PauseG>("Pause"));
		Host.Frame(0.1f);
		// Layout gave pause_btnR its own row, so the click lands on the button's centre.
		Scene.Click(pause.pause_btnR);
		Host.Frame(0.1f);
		Assert.True(PauseG.isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(GameObject.Find("CF-Complete-Physics-Platformer"));
		Assert.True(Scene.Drew("Paused"));
		return pause;
	}

	[Fact]
	public void PauseShowsTheBriefAndResumes()
	{
		for (int i = 1; i <= 5; i++)
		{
			// Levels "1" to "5" are not in the default list, so Scene.New adds each one; the fifth
			// pause is left open for the resume below.
			Pause(i.ToString());
			Assert.StartsWith("Mission: 0" + i + " Objective", Host.Drawn.Find(d => d.Value.StartsWith("Mission")).Value);
		}
		Scene.Click("Resume Mission");
		Assert.False(PauseG.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(GameObject.Find("CF-Complete-Physics-Platformer"));
	}

	[Fact]
	public void PauseRestartsOrGoesToTheMenu()
	{
		Pause("Level02");
		Scene.Click("Start Again");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Level02", Application.loadedLevelName);
		// After the reload, nothing from the old scene is left, including the Pause object.
		Assert.Null(GameObject.Find("Pause"));
		Pause("Level02");
		Scene.Click("Main Menu");
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void NoPauseButtonWhileAnEndScreenOrTheExitDialogIsUp()
	{
		Scene.New("1");
		PauseG pause = Scene.Layout(Scene.Add<PauseG>("Pause"));
		Host.Frame(0.1f);
		// Only the pause button is drawn while no other screen is up.
		Assert.Single(Host.Drawn);
		GameOver.isOver = true;
		Host.Frame(0.1f);
		// The flags are switched one at a time, so each frame tests a single blocking screen.
		LevelComplete.isComplete = true;
		GameOver.isOver = false;
		Host.Frame(0.1f);
		InExitGameGUI.isQuit = true;
		LevelComplete.isComplete = false;
		Scene.Click(pause.pause_btnR);
		Assert.Empty(Host.Drawn);
		Assert.False(PauseG.isPaused);
	}

	[Fact]
	public void GameOverHoldsTimeAndRestartsOrGoesToTheMenu()
	{
		foreach (string button in new[] { "Restart Mission", "Main Menu" })
		{
			Scene.New("Level03");
			GameObject panel = Scene.Canvas();
			Scene.Layout(Scene.Add<GameOver>("GameOver"));
			Host.Frame(0.1f);
			Assert.False(Scene.Drew("Game Over"));
			GameOver.isOver = true;
			Host.Frame(0.1f);
			Assert.True(Scene.Drew("Game Over"));
			Assert.True(panel.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			Scene.Click(button);
			Assert.Equal(1f, Time.timeScale);
			Assert.Null(GameObject.Find("GameOver"));
		}
		// Only the last pass, Main Menu, is checked for the level it loads.
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	static LevelComplete Complete(string level, int experience = 0)
	{
		Scene.New(level);
		PlayerPrefs.SetInt("TotalExperience", experience);
		GameObject panel = Scene.Canvas();
		LevelComplete complete = Scene.Layout(Scene.Add<LevelComplete>("Complete"));
		Host.Frame(0.1f);
		LevelComplete.isComplete = true;
		// Three frames run after the flag, so a step that repeated each frame would show up in the
		// totals.
		Scene.Frames(3);
		Assert.True(panel.activeSelf);
		Assert.True(Scene.Drew(level + " Completed"));
		return complete;
	}

	[Fact]
	public void LevelCompleteShowsTheNextMissionAndAddsTheExperienceOnce()
	{
		Complete("Scene 3 Defend", 100);
		// 100 saved plus the 700 the screen adds gives 800, unchanged after three frames, so the
		// bonus is added once.
		Assert.Equal(800, PlayerPrefs.GetInt("TotalExperience"));
		Assert.True(Scene.Drew("Total Experience:  800"));
		for (int i = 1; i <= 4; i++)
		{
			LevelComplete complete = Complete("island rocky low " + i);
			Assert.Equal("Mission0" + (i + 1), complete.MissImage.normal.background.name);
			Assert.True(Scene.Drew("Next Mission: 0" + (i + 1)));
		}
		Complete("5");
		Assert.Contains(Host.Drawn, d => d.Value.StartsWith("Congratulations"));
		Scene.Click("Start Again");
		Assert.Equal("5", Application.loadedLevelName);
		// This Main Menu loads "MainMenu", unlike the pause menu's, which loads "Loading".
		Complete("1");
		Scene.Click("Main Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelCompleteUnlocksTheNextIslandLevel()
	{
		for (int i = 1; i <= 3; i++)
		{
			Complete("island rocky low " + i);
			Assert.Equal(1, PlayerPrefs.GetInt("Level" + i + "Com"));
			// Finishing island i marks it done and unlocks i + 1, e.g. i = 2 sets Level2Com and
			// Level3.
			Assert.Equal(1, PlayerPrefs.GetInt("Level" + (i + 1)));
		}
	}

	static HealthManager Hud(string level)
	{
		Scene.New(level);
		new GameObject("CF-FPP");
		HealthManager hud = Scene.Layout(Scene.Add<HealthManager>("HUD"));
		// A clip is set so the completion sound can be checked among the one-shots.
		hud.Accomplished = new AudioClip();
		Host.Frame(0.1f);
		return hud;
	}

	[Fact]
	public void HudCountsEnemiesByLevelAndDraws()
	{
		int[] enemies = { 16, 18, 24, 28 };
		for (int i = 1; i <= 4; i++)
			Assert.Equal(enemies[i - 1], Hud("island rocky low " + i).totalEnemies);
		Hud("island rocky low 1");
		Assert.True(Scene.Drew("300/300"));
		Assert.True(Scene.Drew("Enemies: 0 / 16"));
		Host.Press(KeyCode.Escape);
		Host.Frame(0.1f);
		Assert.True(InExitGameGUI.isQuit);
		Scene.Add<InExitGameGUI>("Exit");
		Host.Frame(0.1f);
		Host.Press(KeyCode.Escape);
		Host.Frame(0.1f);
		// With the in-game dialog present as well, a second Escape still leaves isQuit set.
		Assert.True(InExitGameGUI.isQuit);
	}

	[Fact]
	public void DamageLowersHealthUntilGameOver()
	{
		HealthManager hud = Hud("island rocky low 1");
		hud.ApplyDamage(100f);
		Host.Frame(0.1f);
		Assert.Equal(200f, hud.healthR.width);
		Assert.True(Scene.Drew("200/300"));
		Assert.False(GameOver.isOver);
		// 300 - 100 - 199 leaves 1 point, and the test expects game over already.
		hud.ApplyDamage(199f);
		Host.Frame(0.1f);
		Assert.True(GameOver.isOver);
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(GameObject.Find("CF-FPP"));
	}

	[Fact]
	public void KillingEveryEnemyCompletesTheLevelThreeSecondsLater()
	{
		HealthManager hud = Hud("island rocky low 1");
		hud.ProgressUpdate();
		Host.Frame(0.1f);
		Assert.Equal(16f, hud.totalProgress);
		Assert.True(Scene.Drew("Enemies: 1 / 16"));
		for (int i = 1; i < 16; i++) hud.ProgressUpdate();
		// After the 16th kill, 29 frames of 0.1 s make 2.9 s, short of three; the two frames below
		// bring it to 3.1 s.
		Scene.Frames(29);
		Assert.Equal(new[] { hud.Accomplished }, hud.GetComponent<AudioSource>().OneShots);
		Assert.False(LevelComplete.isComplete);
		Scene.Frames(2);
		Assert.True(LevelComplete.isComplete);
		Assert.Null(GameObject.Find("CF-FPP"));
	}
}
