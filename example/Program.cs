// Does the engine's part for the game's first screens: the main menu, a click on Campaign, then
// the mission select and a click on its first mission.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the scripts through Host. Whatever the menu draws in OnGUI is read back from Host.Drawn
/// so that the Campaign button's centre can be clicked. The mission select's controls are parented
/// under its object, so a button's click reaches Play. A click lasts for one Host.Frame, and a
/// requested level loads at the end of that frame, so each click comes before its frame and each
/// level check comes after it.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Host.Levels = new List<string> { "MainMenu", "SelectMission", "Level01", "Level02", "Level03" };
		Host.Reset("MainMenu");

		GameObject menu = new GameObject("MainMenu");
		menu.AddComponent<AudioSource>();
		MainMenuGUI gui = menu.AddComponent<MainMenuGUI>();
		gui.HeadingR = new Rect(440, 120, 400, 80);
		gui.NewGameR = new Rect(540, 320, 200, 60);
		gui.sound = new AudioClip { name = "click" };

		for (int frame = 1; frame <= 3; frame++)
		{
			if (frame == 3)
			{
				// Drawn still holds the previous frame's OnGUI output. With no Campaign entry,
				// Find gives a zero rectangle and the click lands at 0,0.
				Rect campaign = Host.Drawn.Find(d => d.Value == "Campaign").Key;
				Console.WriteLine("Click on Campaign");
				Host.Click(campaign.center.x, campaign.center.y);
			}
			Host.Frame(1f / 60f);
			Console.WriteLine("Frame " + frame + " draws: " + string.Join(", ", Host.Drawn.FindAll(d => d.Value != string.Empty).ConvertAll(d => d.Value)));
		}
		Console.WriteLine("Level loaded: " + Application.loadedLevelName);

		GameObject select = new GameObject("SelectMission");
		Play play = select.AddComponent<Play>();
		play.buttons = new dfButton[3];
		for (int i = 0; i < 3; i++)
			play.buttons[i] = Control<dfButton>("lvl" + (i + 1), select);
		play.levels = new dfTextureSprite[5];
		for (int i = 0; i < 5; i++)
			play.levels[i] = Control<dfTextureSprite>("level" + (i + 1), select);
		play.loading = Control<dfTextureSprite>("loading", select);
		play.loading.IsVisible = false;
		Host.Frame(1f / 60f);

		Console.WriteLine("Click on lvl1");
		play.buttons[0].Click();
		Host.Frame(1f / 60f);
		Console.WriteLine("Level loaded: " + Application.loadedLevelName);
	}

	private static T Control<T>(string name, GameObject parent) where T : dfControl
	{
		GameObject control = new GameObject(name);
		control.transform.parent = parent.transform;
		return control.AddComponent<T>();
	}
}
