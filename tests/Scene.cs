using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds what a test needs on the engine stand-in and plays the engine's part.</summary>
static class Scene
{
	public static void New(string level)
	{
		Host.Levels = new List<string> { "MainMenu", "Loading", "SelectMission", "Level01", "Level02", "Level03" };
		if (!Host.Levels.Contains(level)) Host.Levels.Add(level);
		Host.Reset(level);
		GameOver.isOver = LevelComplete.isComplete = InExitGameGUI.isQuit = false;
	}

	/// <summary>The "Canvas" whose first child the end screens show.</summary>
	public static GameObject Canvas()
	{
		GameObject canvas = new GameObject("Canvas");
		Add<Transform>("Panel", canvas).gameObject.SetActive(false);
		return canvas.transform.GetChild(0).gameObject;
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// <summary>A Daikon Forge sprite with the tween the scripts play on it.</summary>
	public static dfTextureSprite Sprite(string name)
	{
		dfTextureSprite sprite = Add<dfTextureSprite>(name);
		sprite.gameObject.AddComponent<dfTweenFloat>();
		return sprite;
	}

	public static bool Playing(dfControl control)
	{
		return control.GetComponent<dfTweenFloat>().IsPlaying;
	}

	/// <summary>Gives each public Rect of the script its own row on screen, as the inspector would.</summary>
	public static T Layout<T>(T script) where T : Component
	{
		int row = 0;
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.FieldType == typeof(Rect)) f.SetValue(script, new Rect(100, 40 * row++, 300, 40));
		return script;
	}

	public static void Frames(int count, float seconds = 0.1f)
	{
		for (int i = 0; i < count; i++) Host.Frame(seconds);
	}

	public static bool Drew(string text)
	{
		return Host.Drawn.Exists(d => d.Value == text);
	}

	/// <summary>Clicks the centre of what the last frame drew with this text, then runs a frame.</summary>
	public static void Click(string text)
	{
		Click(Host.Drawn.Find(d => d.Value == text).Key);
	}

	public static void Click(Rect rect)
	{
		Host.Click(rect.center.x, rect.center.y);
		Host.Frame(0.1f);
	}
}
