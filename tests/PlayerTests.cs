/*
 * Player tests build the object "Adam" with the components its scripts look up, then fill the
 * public fields of the script under test by reflection, according to each field's type. This lets
 * one builder serve TestAttackNew, TestAttack, TestAttack1 and TestAttack12. Cases drive input
 * through Host axes, keys and clicks and send messages with SendMessage. They then check the
 * stealth meter, Animator parameters through the shared anim field, tutorial prompts, takedowns,
 * cover and level progress. Smaller cases cover VerticalLook, Climb and the laser sight on their
 * own.
 */
using System;
using System.Linq;
using System.Reflection;
using RAIN.Core;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	/// <summary>
	/// Animator of the player from the latest Player call. Each call replaces it, so a test that
	/// builds two players reads the second one's.
	/// </summary>
	static Animator anim;

	/// <summary>The player with what its script gets with GetComponent, a laser child, and each public field filled.</summary>
	static T Player<T>(string level) where T : MonoBehaviour
	{
		Scene.New(level);
		GameObject adam = new GameObject("Adam");
		adam.tag = "Player";
		foreach (Type type in new[] { typeof(Animator), typeof(CapsuleCollider), typeof(AudioSource), typeof(AimIK), typeof(MouseLook), typeof(AnimTriggers), typeof(BotControlScript) })
			adam.AddComponent(type);
		anim = adam.GetComponent<Animator>();
		adam.GetComponent<AimIK>().enabled = false;
		Scene.Add<Transform>("Entity", adam);
		LineRenderer line = Scene.Add<LineRenderer>("Laser", adam);
		line.enabled = false;
		line.transform.position = new Vector3(0, 1, 0);
		line.gameObject.AddComponent<laserRay>();
		T script = Scene.Layout(adam.AddComponent<T>());
		// Fields are filled by type. Transforms become children of Adam, an AudioSource field gets
		// Adam's own, clips are named after the field, a dfTextureSprite array gets twelve hidden
		// sprites, and any dfControl subclass gets its own GameObject. Fields of other types are
		// left as they are.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = null;
			// vincnt and obstacle are left null because the tests expect the script to find the
			// guard and the wall on its own.
			if (f.FieldType == typeof(GameObject) && f.Name != "vincnt" && f.Name != "obstacle") value = new GameObject(f.Name);
			else if (f.FieldType == typeof(Transform)) value = Scene.Add<Transform>(f.Name, adam);
			else if (f.FieldType == typeof(AudioSource)) value = adam.GetComponent<AudioSource>();
			else if (f.FieldType == typeof(AudioClip)) value = new AudioClip { name = f.Name };
			else if (f.FieldType == typeof(dfTextureSprite[])) value = Array.ConvertAll(new int[12], i => Hidden(Scene.Sprite(f.Name)));
			else if (f.FieldType.IsSubclassOf(typeof(dfControl))) value = new GameObject(f.Name).AddComponent(f.FieldType);
			if (value != null) f.SetValue(script, value);
		}
		// detectPoint, when the script has one, sits one unit ahead of Adam. Get returns null both
		// for a missing field and for an unset one.
		Transform detect = (Transform)Get(script, "detectPoint");
		if (detect != null) detect.position = Vector3.forward;
		// These optional fields receive what other code reads from them: a disabled VerticalLook,
		// a ThirdPersonCamera and a Door Animation.
		Get<GameObject>(script, "ikPoint", ik => ik.AddComponent<VerticalLook>().enabled = false);
		Get<GameObject>(script, "cam", cam => cam.AddComponent<ThirdPersonCamera>());
		Get<GameObject>(script, "Door", door => door.AddComponent<Animation>());
		return script;
	}

	static object Get(object script, string field)
	{
		FieldInfo f = script.GetType().GetField(field);
		return f == null ? null : f.GetValue(script);
	}

	static void Get<V>(object script, string field, Action<V> use)
	{
		object value = Get(script, field);
		if (value != null) use((V)value);
	}

	static dfTextureSprite Hidden(dfTextureSprite sprite)
	{
		sprite.IsVisible = false;
		return sprite;
	}

	/// <summary>
	/// Creates a guard tagged "Vincent" at `at`, with one child per name, all placed at `point`.
	/// The Rigidbody lets TakeDown check that a takedown removes it.
	/// </summary>
	static GameObject Vincent(Vector3 at, Vector3 point, params string[] points)
	{
		GameObject guard = new GameObject("Vincent");
		guard.tag = "Vincent";
		guard.AddComponent<Animator>();
		guard.AddComponent<CapsuleCollider>();
		guard.AddComponent<Rigidbody>();
		guard.transform.position = at;
		foreach (string name in points) Scene.Add<Transform>(name, guard).position = point;
		return guard;
	}

	static Collider Tagged(string tag, Vector3 at)
	{
		Collider collider = Scene.Add<Collider>(tag);
		collider.tag = tag;
		collider.transform.position = at;
		return collider;
	}

	static void Axis(float vertical, int frames = 1)
	{
		Host.SetAxis("Vertical", vertical);
		Scene.Frames(frames);
	}

	[Fact]
	public void StealthMeterFollowsTheVerticalAxis()
	{
		TestAttackNew player = Player<TestAttackNew>("Level");
		// Held at 0.3 for 60 frames, the meter settles at 0.5; a frame at 0 then reads 0.45 and a
		// frame at 1 reads 0.53. From 0, ten frames at -0.5 reach 0.43. Once crouched, after one
		// idle frame, a frame at 1 reads 0.39.
		Axis(0.3f, 60);
		Assert.Equal(0.5f, player.stealthbar.Value, 2);
		Axis(0f);
		Assert.Equal(0.45f, player.stealthbar.Value, 2);
		Axis(1f);
		Assert.Equal(0.53f, player.stealthbar.Value, 2);
		player.stealthbar.Value = 0f;
		Axis(-0.5f, 10);
		Assert.Equal(0.43f, player.stealthbar.Value, 2);
		Host.Press(KeyCode.C);
		Axis(0f);
		Assert.True(anim.GetBool("Crouch"));
		Axis(1f);
		Assert.Equal(0.39f, player.stealthbar.Value, 2);
	}

	[Fact]
	public void PistolIsDrawnAndHolsteredWithF()
	{
		Player<TestAttackNew>("Level01");
		// In Level01, F must not draw the pistol, while in the level named Level it does.
		Host.Press(KeyCode.F);
		Scene.Frames(2);
		Assert.False(anim.GetBool("Pistol"));
		TestAttackNew player = Player<TestAttackNew>("Level");
		LineRenderer laser = player.GetComponentInChildren<LineRenderer>();
		// Aiming means the laser, AimIK and the ik point's VerticalLook are all on. Holstering
		// must turn every one of them off and set holster.
		Func<bool> aiming = () => laser.enabled && player.GetComponent<AimIK>().enabled && player.ikPoint.GetComponent<VerticalLook>().enabled;
		Host.Press(KeyCode.F);
		Scene.Frames(2);
		Assert.True(anim.GetBool("Pistol") && aiming());
		Host.Press(KeyCode.F);
		Host.Frame(0.1f);
		Assert.False(anim.GetBool("Pistol") || aiming());
		Assert.True(anim.GetBool("holster"));
	}

	[Fact]
	public void KeyPickupTypesItsMessageAndOpensTheExit()
	{
		TestAttackNew player = Player<TestAttackNew>("Level01");
		player.doorPoint.SetActive(false);
		player.bulletlbl.IsVisible = false;
		Host.Frame(0.1f);
		player.gameObject.SendMessage("OnTriggerEnter", Tagged("Key", new Vector3()));
		Assert.True(TestAttackNew.isPistol && anim.GetBool("pickup"));
		const string message = "Keys and Pistol Acquired, Escape the facility !";
		// The key message is typed out: after 10 frames the label holds a prefix of 1 to 10
		// characters, and after 55 it holds the full text. It hides between frames 55 and 61,
		// while the Key object is removed; Picked then shows the exit point, the portal and the
		// bullet label.
		Scene.Frames(10);
		Assert.StartsWith(player.keyLabel.Text, message);
		Assert.InRange(player.keyLabel.Text.Length, 1, 10);
		Scene.Frames(45);
		Assert.Equal(message, player.keyLabel.Text);
		Assert.True(player.keyLabel.IsVisible);
		Scene.Frames(6);
		Assert.False(player.keyLabel.IsVisible);
		Assert.Null(GameObject.Find("Key"));
		player.gameObject.SendMessage("Picked", 1f);
		Assert.True(player.doorPoint.activeSelf && player.doorPortal.activeSelf && player.bulletlbl.IsVisible);
	}

	[Fact]
	public void DoorUnlocksTheNextLevelAndCompletesThisOne()
	{
		foreach (string level in new[] { "Level", "Level02" })
		{
			TestAttackNew player = Player<TestAttackNew>(level);
			Host.Frame(0.1f);
			// The Door trigger starts walkDoor, disables the camera script and unlocks the next
			// level: Unlocked2 from Level, Unlocked3 from Level02.
			player.gameObject.SendMessage("OnTriggerEnter", Tagged("Door", new Vector3()));
			Assert.True(anim.GetBool("walkDoor"));
			Assert.False(player.cam.GetComponent<ThirdPersonCamera>().enabled);
			Assert.Equal(1, PlayerPrefs.GetInt(level == "Level" ? "Unlocked2" : "Unlocked3"));
			// LevelComplete.isComplete turns true between frames 29 and 31, and CF is hidden by
			// then.
			Scene.Frames(29);
			Assert.False(LevelComplete.isComplete);
			Scene.Frames(2);
			Assert.True(LevelComplete.isComplete);
			Assert.False(player.CF.activeSelf);
		}
	}

	/// <summary>
	/// Clicks the attack rect and, ten frames later, requires the player's Animation value to lie
	/// between 1 and kinds and the guard's value to equal it. It also requires the guard's
	/// Rigidbody to be gone and its collider disabled.
	/// </summary>
	static void TakeDown(GameObject guard, Rect attack, int kinds)
	{
		Scene.Click(attack);
		Scene.Frames(10);
		float kind = anim.GetFloat("Animation");
		Assert.InRange(kind, 1f, kinds);
		Assert.Equal(kind, guard.GetComponent<Animator>().GetFloat("Animation"));
		Assert.Null(guard.GetComponent<Rigidbody>());
		Assert.False(guard.GetComponent<CapsuleCollider>().enabled);
	}

	[Fact]
	public void TakedownWalksToTheGuardAndCountsTheKill()
	{
		TestAttackNew player = Player<TestAttackNew>("Level");
		GameObject guard = Vincent(new Vector3(0, 0, 2), new Vector3(0, 0, 1), "AttackPoint", "AttackPoint2", "AttackPoint3");
		Host.Frame(0.1f);
		Assert.Equal(guard, player.vincnt);
		Assert.Equal("AttackPoint3", player.attackPoint3.name);
		// At z 5 no attack button is drawn; back at z 2, exactly one is.
		guard.transform.position = new Vector3(0, 0, 5);
		Host.Frame(0.1f);
		Assert.Empty(Host.Drawn);
		guard.transform.position = new Vector3(0, 0, 2);
		Host.Frame(0.1f);
		Assert.Single(Host.Drawn);
		TakeDown(guard, player.AttackR, 3);
		// BackToIDLE after the takedown counts one kill, forgets the guard and sets Animation to
		// -1.
		player.gameObject.SendMessage("BackToIDLE", 1f);
		Assert.Equal(1, player.countEnemy);
		Assert.Null(player.vincnt);
		Assert.Equal(-1f, anim.GetFloat("Animation"));

		foreach (string level in new[] { "Level", "Level2C" })
		{
			player = Player<TestAttackNew>(level);
			player.doorPoint.SetActive(false);
			Host.Frame(0.1f);
			// Starting from 4 in Level or 6 in Level2C, the first BackToIDLE must leave the exit
			// hidden and the second must show it along with the portal.
			player.countEnemy = level == "Level" ? 4 : 6;
			player.gameObject.SendMessage("BackToIDLE", 1f);
			Host.Frame(0.1f);
			Assert.False(player.doorPoint.activeSelf);
			player.gameObject.SendMessage("BackToIDLE", 1f);
			Host.Frame(0.1f);
			Assert.True(player.doorPoint.activeSelf && player.doorPortal.activeSelf);
		}
	}

	[Fact]
	public void CoverIsTakenNearAnObstacleAndCancelledBeyondSeven()
	{
		TestAttackNew player = Player<TestAttackNew>("Level");
		Collider wall = Tagged("Obstacle", new Vector3(1, 0, 1));
		Host.Frame(0.1f);
		Assert.Equal(wall.gameObject, player.obstacle);
		// With the wall at (1, 0, 1), the attack click starts TowardsCover and turns Adam to face
		// it, with forward near (0.707, 0, 0.707).
		Scene.Click(player.AttackR);
		Host.Frame(0.1f);
		Assert.True(anim.GetBool("TowardsCover"));
		Assert.True(Vector3.Distance(new Vector3(1, 0, 1).normalized, player.transform.forward) < 1e-3f);
		// Touching the wall makes the player sticky and sets TakeCover. Moving the wall to
		// distance 20 clears the toggle and both cover flags.
		player.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = wall });
		Assert.True(player.sticky && anim.GetBool("TakeCover"));
		wall.transform.position = new Vector3(0, 0, 20);
		Host.Frame(0.1f);
		Assert.False(player.coverToggle || anim.GetBool("TakeCover") || anim.GetBool("TowardsCover"));
	}

	[Fact]
	public void DeathDisablesThePlayerAndAnimationEventsPlay()
	{
		TestAttackNew player = Player<TestAttackNew>("Level");
		player.GetComponent<AimIK>().enabled = true;
		Host.Frame(0.1f);
		anim.SetBool("Dead", true);
		// The player stays enabled 29 frames after Dead and is off by 31. AimIK, the movement,
		// look and trigger scripts, VerticalLook and the Entity child are all disabled by then.
		Scene.Frames(29);
		Assert.True(player.enabled && player.CF.activeSelf);
		Scene.Frames(2);
		Assert.False(player.enabled || player.CF.activeSelf);
		Assert.False(player.GetComponent<AimIK>().enabled || player.GetComponent<BotControlScript>().enabled);
		Assert.False(player.GetComponent<MouseLook>().enabled || player.GetComponent<AnimTriggers>().enabled);
		Assert.False(player.ikPoint.GetComponent<VerticalLook>().enabled);
		Assert.False(player.transform.FindChild("Entity").gameObject.activeSelf);

		player.pointAdam.transform.position = new Vector3(1, 2, 3);
		player.bloodPoint.transform.position = new Vector3(4, 5, 6);
		// Each event plays one clip, so the one-shot order PistolFire, outHolster, inHolster,
		// churi follows FireAdam, DrawPistol, PutBack and BloodSplash. The muzzle and blood clones
		// appear at pointAdam and bloodPoint.
		player.gameObject.SendMessage("FireAdam", 1f);
		player.gameObject.SendMessage("DrawPistol", 1f);
		Assert.True(player.Pistol.activeSelf);
		player.gameObject.SendMessage("PutBack", 1f);
		Assert.False(player.Pistol.activeSelf || anim.GetBool("holster"));
		player.gameObject.SendMessage("BloodSplash", 1f);
		Assert.Equal(new[] { player.PistolFire, player.outHolster, player.inHolster, player.churi }, player.audio.OneShots);
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Muzzle(Clone)").transform.position);
		Assert.Equal(new Vector3(4, 5, 6), GameObject.Find("blood(Clone)").transform.position);
	}

	[Fact]
	public void EarlierPlayerShowsItsDoorAndDeathPanels()
	{
		TestAttack player = Player<TestAttack>("Level01");
		Host.Frame(0.1f);
		// The door animation plays and Unlocked2 is set at once. By frame 31 the pause button and
		// CF are hidden, and panel 0 is playing.
		player.gameObject.SendMessage("OnTriggerEnter", Tagged("Door", new Vector3()));
		Assert.True(player.Door.GetComponent<Animation>().isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("Unlocked2"));
		Scene.Frames(31);
		Assert.False(player.pause.IsVisible || player.CF.activeSelf);
		Assert.True(player.panel[0].IsVisible && Scene.Playing(player.panel[0]));

		player = Player<TestAttack>("Level02");
		Host.Frame(0.1f);
		// On death, panel 2 stays hidden at 29 frames and shows by 31.
		anim.SetBool("Dead", true);
		Scene.Frames(29);
		Assert.False(player.GetComponent<BotControlScript>().enabled || player.panel[2].IsVisible);
		Scene.Frames(2);
		Assert.True(player.panel[2].IsVisible && Scene.Playing(player.panel[2]));
		Assert.False(player.enabled || player.CF.activeSelf);
	}

	[Fact]
	public void EarlierPlayerTakesDownAtItsOneAttackPoint()
	{
		TestAttack player = Player<TestAttack>("Level03");
		GameObject guard = Vincent(new Vector3(0, 0, 2), new Vector3(0, 0, 1), "AttackPoint");
		Host.Frame(0.1f);
		Assert.Equal("AttackPoint", player.attackPoint.name);
		TakeDown(guard, player.AttackR, 5);
	}

	[Fact]
	public void TutorialWaitsForTheCoverAndAttackPromptsThenCompletes()
	{
		TestAttack1 player = Player<TestAttack1>("Tutorial");
		// A visible message 1 makes the first frame pause time and disable MouseLook. Forward
		// input must clear it after more than 10 and at most 13 frames.
		player.messages[1].IsVisible = true;
		Host.Frame(0.1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(player.GetComponent<MouseLook>().enabled);
		Axis(0.3f, 10);
		Assert.Equal(0f, Time.timeScale);
		Axis(0.3f, 3);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(player.messages[1].IsVisible);

		// A nearby obstacle pauses the game on message 6, and the attack click resumes it.
		Tagged("Obstacle", new Vector3(1, 0, 1));
		Host.Frame(0.1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(player.messages[6].IsVisible && Scene.Playing(player.messages[6]));
		Scene.Click(player.AttackR);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(player.messages[6].IsVisible);
		Scene.Click(player.AttackR);

		// A guard with an attack point pauses the game on message 7. After the click, completion
		// comes between frames 99 and 101: it sets over, the label text and message 0, and pauses
		// time.
		Vincent(new Vector3(0, 0, 2), new Vector3(0, 0, 1), "AttackPoint");
		Host.Frame(0.1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(player.messages[7].IsVisible);
		Scene.Click(player.AttackR);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(player.messages[7].IsVisible);
		Scene.Frames(99);
		Assert.False(TestAttack1.over);
		Scene.Frames(2);
		Assert.Equal("You Have Successfully Completed\n the tutorial.", player.lbl.Text);
		Assert.True(TestAttack1.over && player.messages[0].IsVisible);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void TutorialCrouchPistolAndBoxPromptsAndTheReloadButton()
	{
		TestAttack1 player = Player<TestAttack1>("Tutorial");
		player.messages[3].IsVisible = player.messages[4].IsVisible = true;
		Host.Frame(0.1f);
		// Crouching clears message 3 and lets time run. With time stopped again, F clears message
		// 4, draws the pistol and restores both time and MouseLook.
		Host.Press(KeyCode.C);
		Host.Frame(0.1f);
		Assert.False(player.messages[3].IsVisible);
		Assert.Equal(1f, Time.timeScale);
		Time.timeScale = 0f;
		Host.Press(KeyCode.F);
		Host.Frame(0.1f);
		Assert.False(player.messages[4].IsVisible);
		Assert.True(anim.GetBool("Pistol") && player.GetComponent<MouseLook>().enabled);
		Assert.Equal(1f, Time.timeScale);
		// The TutorialBox trigger pauses the game on message 0. A click in the rect (10, 10, 50,
		// 50) removes Adam and reloads Tutorial.
		player.gameObject.SendMessage("OnTriggerEnter", Tagged("TutorialBox", new Vector3()));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(player.messages[0].IsVisible && Scene.Playing(player.messages[0]));
		Scene.Click(new Rect(10, 10, 50, 50));
		Assert.Null(GameObject.Find("Adam"));
		Assert.Equal("Tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void GuardTakedownPlayerMeterLagsAFrame()
	{
		TestAttack12 player = Player<TestAttack12>("Level01");
		player.stealthbar.Value = 0.2f;
		// From 0.2, a frame at 0.3 reads 0.19, a frame at -1 reads 0.2, and a frame at 1 still
		// reads 0.2. Only the next frame brings 0.29, and crouching adds another 0.1 a frame
		// later.
		Axis(0.3f);
		Assert.Equal(0.19f, player.stealthbar.Value, 3);
		Axis(-1f);
		Assert.Equal(0.2f, player.stealthbar.Value, 3);
		Axis(1f);
		Assert.Equal(0.2f, player.stealthbar.Value, 3);
		Host.Frame(0.1f);
		Assert.Equal(0.29f, player.stealthbar.Value, 3);
		Host.Press(KeyCode.C);
		Host.Frame(0.1f);
		Assert.True(anim.GetBool("Crouch"));
		Host.Frame(0.1f);
		Assert.Equal(0.39f, player.stealthbar.Value, 3);
		// BackToIDLE clears Crouch, and a click in the rect (10, 10, 50, 50) removes Adam.
		player.gameObject.SendMessage("BackToIDLE", 2f);
		Assert.False(anim.GetBool("Crouch"));
		Scene.Click(new Rect(10, 10, 50, 50));
		Assert.Null(GameObject.Find("Adam"));
	}

	[Fact]
	public void GuardTakedownPlayerPicksAnAnchorAndAlertsTheGuard()
	{
		TestAttack12 player = Player<TestAttack12>("Level01");
		string[] anchors = { "back_neckbreak", "backgrab", "backhold", "backsneck", "bacljaw" };
		GameObject guard = Vincent(new Vector3(0, 0, 2), new Vector3(0, 0, 1), anchors);
		Host.Frame(0.1f);
		// Entering the guard's trigger binds each of the five anchor fields to the child of the
		// same name.
		player.gameObject.SendMessage("OnTriggerEnter", guard.GetComponent<Collider>());
		Assert.Equal(anchors, new[] { player.back_neckbreak, player.backgrab, player.backhold, player.backsneck, player.bacljaw }.Select(a => a.name));
		Animator enemy = guard.GetComponent<Animator>();
		guard.transform.position = new Vector3(20, 0, -20);
		Host.Frame(0.1f);
		Assert.DoesNotContain(Host.Drawn, d => d.Key.Equals(player.AttackR));
		guard.transform.position = new Vector3(0, 0, 2);
		// Detected makes the guard walk only with enough forward input: 0.6 is not enough, while 1
		// is and also sets look. OutOfSight stops the walk.
		Axis(0.6f);
		player.gameObject.SendMessage("Detected");
		Assert.False(enemy.GetBool("walk"));
		Axis(1f);
		player.gameObject.SendMessage("Detected");
		Assert.True(enemy.GetBool("walk") && TestAttack12.look);
		player.gameObject.SendMessage("OutOfSight");
		Assert.False(enemy.GetBool("walk"));

		// Twelve frames after the click, both Animators share a value from 1 to 5, and the player
		// stands at (0, 0, 1), the anchors' position.
		Scene.Click(player.AttackR);
		Scene.Frames(12);
		float kind = anim.GetFloat("Animation");
		Assert.InRange(kind, 1f, 5f);
		Assert.Equal(kind, enemy.GetFloat("Animation"));
		Assert.Equal(new Vector3(0, 0, 1), player.transform.position);
	}

	[Fact]
	public void AimPointFollowsMouseY()
	{
		Scene.New("Level01");
		VerticalLook aim = Scene.Add<VerticalLook>("IK");
		Host.SetAxis("Mouse Y", 2f);
		// Ten frames of Mouse Y at 2 bring the point to height 2.
		Scene.Frames(10);
		Assert.Equal(2f, aim.transform.position.y, 3);
	}

	[Fact]
	public void ClimbTriggerSetsAndClearsClimb()
	{
		Scene.New("Level01");
		Climb climb = Scene.Add<Climb>("Ladder");
		climb.transform.position = new Vector3(3, 0, 0);
		Animator climber = Scene.Add<Animator>("Adam");
		Collider body = climber.gameObject.AddComponent<CapsuleCollider>();
		Host.Frame(0.1f);
		// With Jump pressed, entering the ladder trigger sets Climb and turns Adam toward the
		// ladder at +x. Leaving the trigger clears Climb and Jump.
		Host.PressButton("Jump");
		climb.gameObject.SendMessage("OnTriggerEnter", body);
		Assert.True(climber.GetBool("Climb"));
		Assert.True(Vector3.Distance(new Vector3(1, 0, 0), climber.transform.forward) < 1e-4f);
		climber.SetBool("Jump", true);
		climb.gameObject.SendMessage("OnTriggerExit", body);
		Assert.False(climber.GetBool("Climb") || climber.GetBool("Jump"));
	}

	[Fact]
	public void LaserSightMarksAndShootsTheGuard()
	{
		Scene.New("Level01");
		BotControlScript bot = Scene.Add<BotControlScript>("Adam");
		LineRenderer line = Scene.Add<LineRenderer>("Laser", bot.gameObject);
		line.transform.position = new Vector3(0, 1, 0);
		laserRay laser = line.gameObject.AddComponent<laserRay>();
		GameObject guard = Vincent(new Vector3(0, 1, 10), new Vector3());
		falseatt dying = guard.AddComponent<falseatt>();
		WorkingMemory memory = Scene.Add<AIRig>("AI", guard).AI.WorkingMemory;
		Host.Frame(0.1f);
		bot.turnOn();
		Host.Frame(0.1f);
		Assert.True(line.enabled);
		Assert.Equal(new Vector3(0, 1, 0), line.GetPosition(0));
		// The beam runs from the laser at (0, 1, 0) and ends at z 9.5, half a unit short of the
		// guard's centre at z 10.
		Assert.Equal(new Vector3(0, 1, 9.5f), line.GetPosition(1));
		Assert.Equal(guard, laser.GetEnemy());
		Assert.False(memory.GetItem<bool>("dead"));
		guard.transform.position = new Vector3(0, 1, 150);
		Host.Frame(0.1f);
		Assert.Equal(new Vector3(0, 1, 9.5f), line.GetPosition(1));
		// Standard error is captured while firing so the test can require it to stay empty. It is
		// restored before any assertion.
		System.IO.TextWriter stderr = Console.Error;
		System.IO.StringWriter errors = new System.IO.StringWriter();
		Console.SetError(errors);
		bot.fire = true;
		Scene.Frames(2);
		Console.SetError(stderr);
		Assert.Equal("", errors.ToString());
		Assert.True(memory.GetItem<bool>("dead"));
		bot.turnOff();
		Assert.False(line.enabled);
	}
}
