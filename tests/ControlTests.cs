/*
 * Tests for the mission-select, pause, tutorial, fire, night-vision and tween components build a
 * small scene for each case with Scene.New and Scene.Add and assign each component's public fields
 * by hand. They advance time with Host.Frame or Scene.Frames, then assert on visibility, tween
 * playback, Time.timeScale and Application.loadedLevelName. Slide and Tween create tweens with a
 * fixed count and a fixed length, so assertions can name a tween by its index and read exact
 * midpoints. Static fields such as Play.play, nextSlider.count and TestAttack1.over are read
 * directly.
 */
using UnityEngine;
using Xunit;

public class ControlTests
{
	/// <summary>
	/// The default of -1 asks Scene.Playing about the control itself. An index of 0 or more reads
	/// that entry of the control's dfTweenGroup, so the control needs more tweens than the index,
	/// as Slide provides.
	/// </summary>
	static bool Playing(dfControl control, int tween = -1)
	{
		return tween < 0 ? Scene.Playing(control) : control.GetComponent<dfTweenGroup>().Tweens[tween].IsPlaying;
	}

	[Fact]
	public void MissionButtonsShowLoadingAndLoadTheirLevel()
	{
		// Each pass rebuilds the scene and clicks button i - 1, so the three buttons must load
		// Level01, Level02 and Level03 in turn.
		for (int i = 1; i <= 3; i++)
		{
			Scene.New("SelectMission");
			Play play = Scene.Add<Play>("Select");
			play.buttons = new[] { Scene.Add<dfButton>("lvl1", play.gameObject), Scene.Add<dfButton>("lvl2", play.gameObject), Scene.Add<dfButton>("lvl3", play.gameObject) };
			play.levels = new dfTextureSprite[5];
			for (int j = 0; j < 5; j++) play.levels[j] = Scene.Sprite("level" + j);
			play.loading = Scene.Sprite("loading");
			play.loading.IsVisible = false;
			Host.Frame(0.1f);
			play.buttons[i - 1].Click();
			Host.Frame(0.1f);
			Assert.True(Play.play && play.loading.IsVisible);
			Assert.DoesNotContain(play.levels, l => l.IsVisible);
			Assert.DoesNotContain(play.buttons, b => b.IsVisible);
			Assert.Equal("Level0" + i, Application.loadedLevelName);
		}
		Scene.Add<Quit>("Back").gameObject.AddComponent<dfButton>().Click();
		Host.Frame(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	/// <summary>
	/// Builds a sprite whose dfTweenGroup holds the given number of dfTweenFloat components in
	/// order, so Playing(sprite, n) can address the n-th one.
	/// </summary>
	static dfTextureSprite Slide(string name, int tweens)
	{
		dfTextureSprite sprite = Scene.Add<dfTextureSprite>(name);
		dfTweenGroup group = sprite.gameObject.AddComponent<dfTweenGroup>();
		for (int i = 0; i < tweens; i++) group.Tweens.Add(sprite.gameObject.AddComponent<dfTweenFloat>());
		return sprite;
	}

	[Fact]
	public void MissionSliderStepsForwardAndBack()
	{
		Scene.New("SelectMission");
		PlayerPrefs.SetInt("Unlocked2", 1);
		nextSlider slider = Scene.Add<nextSlider>("Slider");
		slider.lbl1 = Scene.Add<dfLabel>("lbl1");
		slider.lbl2 = Scene.Add<dfLabel>("lbl2");
		slider.lbl1_unlocked = Scene.Add<dfLabel>("lbl1_unlocked");
		slider.lbl2_unlocked = Scene.Add<dfLabel>("lbl2_unlocked");
		slider.one = Slide("one", 2);
		slider.two = Slide("two", 4);
		slider.three = Slide("three", 2);
		slider.two_Unlocked = Slide("two_Unlocked", 4);
		slider.three_Unlocked = Slide("three_Unlocked", 2);
		slider.next = Scene.Add<dfButton>("next", slider.gameObject);
		slider.prev = Scene.Add<dfButton>("previos", slider.gameObject);
		foreach (dfLabel label in new[] { slider.lbl1, slider.lbl2, slider.lbl1_unlocked, slider.lbl2_unlocked }) label.IsVisible = false;
		slider.prev.IsVisible = false;
		Host.Frame(0.1f);
		Assert.True(slider.two_Unlocked.IsVisible);
		Assert.False(slider.three_Unlocked.IsVisible);

		// First forward step: count reads 2, both step-one labels show, and tween 0 plays on slide
		// one and on both versions of slide two.
		slider.next.Click();
		Assert.Equal(2, nextSlider.count);
		Assert.True(slider.lbl1.IsVisible && slider.lbl1_unlocked.IsVisible);
		Assert.True(Playing(slider.two, 0) && Playing(slider.two_Unlocked, 0) && Playing(slider.one, 0));
		// prev is still hidden after 19 frames and visible after 21, so it returns between those
		// counts.
		Scene.Frames(19);
		Assert.False(slider.prev.IsVisible);
		Scene.Frames(2);
		Assert.True(slider.prev.IsVisible);

		// The second step to count 3 hides prev at once. Of the step-two labels only lbl2 shows,
		// slide three starts its tween 0 and slide two its tween 1.
		slider.next.Click();
		Assert.Equal(3, nextSlider.count);
		Assert.False(slider.prev.IsVisible);
		Assert.True(slider.lbl2.IsVisible && !slider.lbl2_unlocked.IsVisible);
		Assert.True(Playing(slider.three, 0) && Playing(slider.two, 1));
		Scene.Frames(21);
		Assert.True(slider.prev.IsVisible);

		// Stepping back hides next and lbl2 at once and plays slide three's tween 1 and slide
		// two's tween 3. count still reads 3 after 4 frames and 2 after 6, and next is back by
		// frame 11.
		slider.prev.Click();
		Assert.False(slider.next.IsVisible || slider.lbl2.IsVisible);
		Assert.True(Playing(slider.three, 1) && Playing(slider.two, 3));
		Scene.Frames(4);
		Assert.Equal(3, nextSlider.count);
		Scene.Frames(2);
		Assert.Equal(2, nextSlider.count);
		Assert.False(slider.next.IsVisible);
		Scene.Frames(5);
		Assert.True(slider.next.IsVisible);

		// Back to count 1: slide two's tween 2 and slide one's tween 1 play, and both step-one
		// labels and prev hide in the same call.
		slider.prev.Click();
		Assert.Equal(1, nextSlider.count);
		Assert.True(Playing(slider.two, 2) && Playing(slider.one, 1));
		Assert.False(slider.lbl1.IsVisible || slider.lbl1_unlocked.IsVisible || slider.prev.IsVisible);
	}

	[Fact]
	public void PanelPausesResumesRestartsAndGoesToTheMenu()
	{
		Scene.New("Level02");
		PanelEvents panel = Scene.Add<PanelEvents>("Panel");
		panel.pause = Scene.Add<dfButton>("pause", panel.gameObject);
		panel.paused = Scene.Sprite("paused");
		panel.paused.IsVisible = false;
		panel.CF = new GameObject("CF");
		panel.camera = Scene.Add<AudioSource>("Camera").gameObject;
		dfButton resume = Scene.Add<dfButton>("resume", panel.gameObject);
		Host.Frame(0.1f);
		// Pause stops time, hides the pause button and CF, shows and plays the paused sprite, and
		// mutes the camera's AudioSource; resume must undo each of these.
		panel.pause.Click();
		Assert.Equal(0f, Time.timeScale);
		Assert.False(panel.pause.IsVisible || panel.CF.activeSelf);
		Assert.True(panel.paused.IsVisible && Playing(panel.paused));
		Assert.True(panel.camera.GetComponent<AudioSource>().mute);
		resume.Click();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(panel.pause.IsVisible && panel.CF.activeSelf);
		Assert.False(panel.paused.IsVisible || panel.camera.GetComponent<AudioSource>().mute);
		// Clicking the "Rsetart" child must remove the Panel object and reload Level02, the level
		// this test started in.
		Scene.Add<dfButton>("Rsetart", panel.gameObject).Click();
		Host.Frame(0.1f);
		Assert.Null(GameObject.Find("Panel"));
		Assert.Equal("Level02", Application.loadedLevelName);
		Scene.Add<PanelEvents>("Panel");
		Scene.Add<dfButton>("Menu", GameObject.Find("Panel")).Click();
		Host.Frame(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialStepsThroughItsMessages()
	{
		Scene.New("Tutorial");
		TutorialEvents tutorial = Scene.Add<TutorialEvents>("Tutorial");
		dfButton button = Scene.Add<dfButton>("next", tutorial.gameObject);
		tutorial.messages = new dfTextureSprite[12];
		for (int i = 0; i < 12; i++) tutorial.messages[i] = Scene.Sprite("message" + i);
		tutorial.Adam = Scene.Add<Animator>("Adam").gameObject;
		MouseLook look = tutorial.Adam.AddComponent<MouseLook>();
		tutorial.Box1 = new GameObject("Box1");
		tutorial.Box2 = new GameObject("Box2");
		tutorial.Box3 = new GameObject("Box3");
		tutorial.vinct = new GameObject("vinct");
		tutorial.ctrl = Scene.Add<TouchController>("Controls");
		tutorial.ctrl.touchZones = new[] { new TouchZone(), new TouchZone(), new TouchZone(), new TouchZone() };
		foreach (GameObject o in new[] { tutorial.Box1, tutorial.Box2, tutorial.Box3, tutorial.vinct }) o.SetActive(false);
		Animator anim = tutorial.Adam.GetComponent<Animator>();
		anim.SetBool("TakeCover", true);
		Host.Frame(0.1f);

		// zonesOff holds the expected disableGui of each touch zone. All four start true, and each
		// step clears the zone named by zoneOfStep, in the order 0, 1, 3, 2.
		bool[] zonesOff = { true, true, true, true };
		int[] zoneOfStep = { 0, 1, 3, 2 };
		for (int step = 1; step <= 4; step++)
		{
			Time.timeScale = 0f;
			look.enabled = false;
			button.Click();
			zonesOff[zoneOfStep[step - 1]] = false;
			Assert.Equal(zonesOff, System.Array.ConvertAll(tutorial.ctrl.touchZones, z => z.disableGui));
			Assert.True(tutorial.messages[step].IsVisible && Playing(tutorial.messages[step]));
			Assert.True(Time.timeScale == 1f && look.enabled);
			// Box1 and Box2 are both active only right after step 1; from step 2 on, at least one
			// of them must be off.
			Assert.Equal(step == 1, tutorial.Box1.activeSelf && tutorial.Box2.activeSelf);
			// Step 1 places Adam at (-118, 103, -22.68) facing yaw 262.6, and step 2 turns him to
			// yaw 157.48, checked to two decimals.
			if (step == 1) Assert.Equal(new Vector3(-118, 103, -22.68f), tutorial.Adam.transform.position);
			if (step <= 2) Assert.Equal(step == 1 ? 262.6f : 157.48f, tutorial.Adam.transform.rotation.eulerAngles.y, 2);
		}
		Assert.Equal(new Vector3(-138, 100, 22.19f), tutorial.Adam.transform.position);

		button.Click();
		Assert.True(tutorial.Box3.activeSelf && tutorial.messages[9].IsVisible);
		Scene.Frames(59);
		Assert.True(tutorial.messages[9].IsVisible);
		Scene.Frames(2);
		Assert.False(tutorial.messages[9].IsVisible);

		// Adam is moved to the origin so the check below proves that this click puts him back at
		// (-138, 100, 22.19).
		tutorial.Adam.transform.position = new Vector3();
		button.Click();
		Assert.False(tutorial.Box3.activeSelf || anim.GetBool("TakeCover"));
		Assert.True(tutorial.vinct.activeSelf && tutorial.messages[10].IsVisible);
		Assert.Equal(new Vector3(-138, 100, 22.19f), tutorial.Adam.transform.position);
		// By frame 51 message 10 has given way to message 11, which hides between frames 80 and 82
		// counted from the click.
		Scene.Frames(51);
		Assert.False(tutorial.messages[10].IsVisible);
		Assert.True(tutorial.messages[11].IsVisible);
		Scene.Frames(29);
		Assert.True(tutorial.messages[11].IsVisible);
		Scene.Frames(2);
		Assert.False(tutorial.messages[11].IsVisible);

		// While TestAttack1.over is false the button reloads Tutorial; once it is set, the same
		// click leads to MainMenu.
		button.Click();
		Host.Frame(0.1f);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		TestAttack1.over = true;
		button.Click();
		Host.Frame(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void FireButtonHoldsTheTrigger()
	{
		Scene.New("Level01");
		Fire fire = Scene.Add<Fire>("FireButton");
		dfButton button = fire.gameObject.AddComponent<dfButton>();
		fire.adam = Scene.Add<Animator>("Adam").gameObject;
		BotControlScript bot = fire.adam.AddComponent<BotControlScript>();
		Host.Frame(0.1f);
		button.MouseDown();
		Assert.True(bot.fire && fire.adam.GetComponent<Animator>().GetBool("Fire"));
		button.MouseUp();
		Assert.False(bot.fire || fire.adam.GetComponent<Animator>().GetBool("Fire"));
	}

	/// <summary>
	/// Builds the camera in the given level, presses E once, and requires GlowEffect to be off
	/// afterwards whatever the level.
	/// </summary>
	static ToggleNightVision NightVision(string level)
	{
		Scene.New(level);
		ToggleNightVision vision = Scene.Add<GlowEffect>("Camera").gameObject.AddComponent<ToggleNightVision>();
		vision.night = Scene.Sprite("night");
		vision.weldone = Scene.Sprite("weldone");
		vision.weldone.IsVisible = false;
		vision.Adam = Scene.Add<MouseLook>("Adam").gameObject;
		Host.Frame(0.1f);
		Host.Press(KeyCode.E);
		Host.Frame(0.1f);
		Assert.False(vision.GetComponent<GlowEffect>().enabled);
		return vision;
	}

	[Fact]
	public void NightVisionTogglesAndEndsTheTutorialStep()
	{
		ToggleNightVision vision = NightVision("Level01");
		Assert.True(vision.night.IsVisible);
		// In Tutorial the night sprite stays hidden, and 51 frames later time stops, MouseLook
		// turns off and weldone plays.
		vision = NightVision("Tutorial");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(vision.night.IsVisible);
		Assert.True(vision.Adam.GetComponent<MouseLook>().enabled);
		Scene.Frames(51);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(vision.Adam.GetComponent<MouseLook>().enabled);
		Assert.True(vision.weldone.IsVisible && Playing(vision.weldone));
		Time.timeScale = 1f;
		Host.Press(KeyCode.E);
		Scene.Frames(60);
		Assert.True(vision.GetComponent<GlowEffect>().enabled);
		Assert.Equal(1f, Time.timeScale);
	}

	class Holder : MonoBehaviour
	{
		public Vector2 v2;
		public Vector4 v4;
	}

	/// <summary>
	/// Adds a T tween on the target's GameObject aimed at the named member, with Length fixed at 2
	/// so that one second is the midpoint.
	/// </summary>
	static T Tween<T, V>(Component target, string member, V start, V end) where T : dfTweenComponent<V>
	{
		T tween = target.gameObject.AddComponent<T>();
		tween.Target = target;
		tween.MemberName = member;
		tween.StartValue = start;
		tween.EndValue = end;
		tween.Length = 2f;
		return tween;
	}

	[Fact]
	public void TweensDriveTheirMemberOverUnscaledTime()
	{
		Scene.New("Level01");
		// With timeScale at 0, the tweens can only progress on unscaled time.
		Time.timeScale = 0f;
		Holder holder = Scene.Add<Holder>("Holder");
		dfProgressBar bar = Scene.Add<dfProgressBar>("Bar");
		dfTweenVector3 move = Tween<dfTweenVector3, Vector3>(holder.transform, "position", new Vector3(), new Vector3(10, 0, 0));
		dfTweenFloat fill = Tween<dfTweenFloat, float>(bar, "Value", 0f, 1f);
		dfTweenVector2 v2 = Tween<dfTweenVector2, Vector2>(holder, "v2", new Vector2(), new Vector2(2, 4));
		dfTweenVector4 v4 = Tween<dfTweenVector4, Vector4>(holder, "v4", new Vector4(), new Vector4(2, 4, 6, 8));
		foreach (dfTweenPlayableBase tween in new dfTweenPlayableBase[] { move, fill, v2, v4 }) tween.Play();
		// One second of the 2-second run is halfway: x goes from 0 to 10 so it reads 5, Value
		// reads 0.5, v2.y reads 2 of 4 and v4.w reads 4 of 8.
		Host.Frame(1f);
		Assert.Equal(5f, holder.transform.position.x, 3);
		Assert.Equal(0.5f, bar.Value, 3);
		Assert.Equal(2f, holder.v2.y, 3);
		Assert.Equal(4f, holder.v4.w, 3);
		Assert.True(move.IsPlaying);
		Host.Frame(1.5f);
		Assert.Equal(new Vector3(10, 0, 0), holder.transform.position);
		Assert.Equal(new Vector4(2, 4, 6, 8), holder.v4);
		Assert.False(move.IsPlaying || fill.IsPlaying);

		// Half a second of a fresh run is a quarter, so x = 2.5. After Stop, another second leaves
		// it there, and Reset returns it to StartValue.
		move.Play();
		Host.Frame(0.5f);
		move.Stop();
		Host.Frame(1f);
		Assert.Equal(2.5f, holder.transform.position.x, 3);
		move.Reset();
		Assert.Equal(new Vector3(), holder.transform.position);
	}

	[Fact]
	public void RotationTweenTakesTheShortWayAndOffsetsCombine()
	{
		Scene.New("Level01");
		Transform turn = Scene.Add<Transform>("Turn");
		// From yaw 350 to yaw 10 the short way crosses 0, so the one-second midpoint faces
		// Vector3.forward; the long way would face backwards at yaw 180.
		Tween<dfTweenRotation, Quaternion>(turn, "rotation", Quaternion.Euler(new Vector3(0, 350, 0)), Quaternion.Euler(new Vector3(0, 10, 0))).Play();
		Host.Frame(1f);
		Assert.True(Vector3.Distance(Vector3.forward, turn.forward) < 1e-4f);

		dfTweenRotation rotation = turn.gameObject.AddComponent<dfTweenRotation>();
		Quaternion pitch = Quaternion.Euler(new Vector3(90, 0, 0)), yaw = Quaternion.Euler(new Vector3(0, 90, 0));
		// Rotation offsets compose as pitch * yaw, applying yaw first. The other offsets add
		// component-wise, for example 1 + 2 = 3 and (1, 2) + (3, 4) = (4, 6).
		Assert.True(Vector3.Distance(pitch * (yaw * Vector3.forward), rotation.offset(pitch, yaw) * Vector3.forward) < 1e-4f);
		Assert.Equal(3f, turn.gameObject.AddComponent<dfTweenFloat>().offset(1f, 2f));
		Assert.Equal(new Vector2(4, 6), turn.gameObject.AddComponent<dfTweenVector2>().offset(new Vector2(1, 2), new Vector2(3, 4)));
		Assert.Equal(new Vector3(1, 2, 3), turn.gameObject.AddComponent<dfTweenVector3>().offset(new Vector3(1, 0, 3), new Vector3(0, 2, 0)));
		Assert.Equal(new Vector4(1, 2, 3, 4), turn.gameObject.AddComponent<dfTweenVector4>().offset(new Vector4(1, 0, 3, 0), new Vector4(0, 2, 0, 4)));
	}
}
