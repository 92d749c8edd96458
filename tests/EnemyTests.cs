/*
 * Enemy tests build guards on a bare GameObject tagged "Vincent" with a collider, an Animator and
 * a RAIN AIRig child. They drive the guards with SendMessage calls, frames and field changes, then
 * assert on working-memory items, Animator parameters, tags, spawned clones and audio one-shots.
 * Further cases cover a raycast sensor, the choice of music clip from PlayerPrefs, and a music
 * singleton that survives level loads.
 */
using RAIN.Core;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>A guard with its collider, Animator and the RAIN rig in a child.</summary>
	static T Guard<T>(out WorkingMemory memory) where T : Component
	{
		GameObject guard = new GameObject("Guard");
		guard.tag = "Vincent";
		guard.AddComponent<CapsuleCollider>();
		guard.AddComponent<Animator>();
		memory = Scene.Add<AIRig>("AI", guard).AI.WorkingMemory;
		return guard.AddComponent<T>();
	}

	[Fact]
	public void GuardDiesRetaggedAndIsRemovedTwoSecondsLater()
	{
		Scene.New("Level01");
		WorkingMemory memory;
		falseatt guard = Guard<falseatt>(out memory);
		Host.Frame(0.1f);
		// dying sets the "dying" item at once, while "dead" is only checked a frame after DEAD.
		// BackToIDLE retags the guard "DEAD", and the object must vanish between frames 19 and 21
		// after it.
		guard.gameObject.SendMessage("dying", 1f);
		Assert.True(memory.GetItem<bool>("dying"));
		guard.gameObject.SendMessage("DEAD");
		Host.Frame(0.1f);
		Assert.True(memory.GetItem<bool>("dead"));
		guard.gameObject.SendMessage("BackToIDLE", 1f);
		Assert.Equal("DEAD", guard.tag);
		Scene.Frames(19);
		Assert.NotNull(GameObject.Find("Guard"));
		Scene.Frames(2);
		Assert.Null(GameObject.Find("Guard"));
	}

	[Fact]
	public void GuardFiresAlertsOnceAndSearches()
	{
		Scene.New("Level01");
		WorkingMemory memory;
		victimTest12 guard = Guard<victimTest12>(out memory);
		guard.audio = guard.gameObject.AddComponent<AudioSource>();
		guard.Shoot_point = Scene.Add<Transform>("Shoot").gameObject;
		guard.Shoot_point.transform.position = new Vector3(1, 2, 3);
		guard.adam = Scene.Add<Transform>("Adam").gameObject;
		guard.adam.transform.position = new Vector3(5, 0, 5);
		guard.muzzle = new GameObject("Muzzle");
		guard.objSearch = new GameObject("Search");
		guard.pistol_sound = new AudioClip();
		guard.alert_voice1 = new AudioClip();
		guard.alert_voice2 = new AudioClip();
		Host.Frame(0.1f);
		// Fire counts one shot and places a Muzzle clone at the shoot point (1, 2, 3).
		guard.gameObject.SendMessage("Fire", 1f);
		Assert.Equal(1, guard.countFire);
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Muzzle(Clone)").transform.position);
		// After two AlertVoice messages the source holds two one-shots in all, the second being
		// either alert clip, and a Search clone stands at Adam's position (5, 0, 5).
		guard.gameObject.SendMessage("AlertVoice", 1f);
		guard.gameObject.SendMessage("AlertVoice", 1f);
		Assert.Equal(new Vector3(5, 0, 5), GameObject.Find("Search(Clone)").transform.position);
		AudioClip voice = guard.audio.OneShots[1];
		Assert.True(voice == guard.alert_voice1 || voice == guard.alert_voice2);
		Assert.Equal(2, guard.audio.OneShots.Count);
		guard.Searched(1f);
		guard.Searched(1f);
		Assert.Equal(2, guard.countSearch);
		Assert.True(guard.searching);
		guard.CountZero();
		Assert.Equal(0, guard.countSearch);
	}

	[Fact]
	public void GuardWalksToASightedLoudPlayerAndStopsWhenTheMeterFalls()
	{
		Scene.New("Level01");
		WorkingMemory memory;
		victimTest123 guard = Guard<victimTest123>(out memory);
		Animator anim = guard.GetComponent<Animator>();
		guard.stealthbar = Scene.Add<dfProgressBar>("Stealth");
		guard.stealthbar.Value = 0.8f;
		memory.SetItem("InSight", new GameObject("Adam"));
		anim.SetFloat("ColliderHeight", 1.2f);
		anim.SetFloat("ColliderRadius", 0.3f);
		// After five of these 0.5 frames walk is on but Meter is still false; by the eighth, Meter
		// is set. The collider copies the Animator's ColliderHeight of 1.2 and ColliderRadius of
		// 0.3.
		Scene.Frames(5, 0.5f);
		Assert.True(anim.GetBool("walk"));
		Assert.False(memory.GetItem<bool>("Meter"));
		Assert.Equal(1.2f, guard.GetComponent<CapsuleCollider>().height);
		Assert.Equal(0.3f, guard.GetComponent<CapsuleCollider>().radius);
		Scene.Frames(3, 0.5f);
		Assert.True(memory.GetItem<bool>("Meter"));
		// At 0.6 one frame clears Meter while walking goes on; at 0.4 walking must stop within six
		// frames.
		guard.stealthbar.Value = 0.6f;
		Host.Frame(0.5f);
		Assert.False(memory.GetItem<bool>("Meter"));
		Assert.True(anim.GetBool("walk"));
		guard.stealthbar.Value = 0.4f;
		Scene.Frames(6, 0.5f);
		Assert.False(anim.GetBool("walk"));
		Assert.False(memory.GetItem<bool>("Meter"));
	}

	[Fact]
	public void GuardChasesWithinEightAndFiresWithinFour()
	{
		Scene.New("Level01");
		WorkingMemory memory;
		checkNavmesh guard = Guard<checkNavmesh>(out memory);
		guard.gameObject.AddComponent<NavMeshAgent>();
		Animator anim = guard.GetComponent<Animator>();
		guard.Adam = Scene.Add<Transform>("Adam");
		// At distance 6 the agent's destination becomes Adam's position and both walk flags turn
		// on.
		guard.Adam.position = new Vector3(6, 0, 0);
		Host.Frame(0.1f);
		Assert.Equal(new Vector3(6, 0, 0), guard.GetComponent<NavMeshAgent>().destination);
		Assert.True(anim.GetBool("walk") && anim.GetBool("walkFwd"));
		// At distance 3 Fire turns on and the guard faces (0, 0, -1), straight at Adam; at
		// distance 9 Fire and both walk flags are cleared.
		guard.Adam.position = new Vector3(0, 0, -3);
		Host.Frame(0.1f);
		Assert.True(anim.GetBool("Fire") && anim.GetBool("walk"));
		Assert.True(Vector3.Distance(new Vector3(0, 0, -1), guard.transform.forward) < 1e-4f);
		guard.Adam.position = new Vector3(9, 0, 0);
		Host.Frame(0.1f);
		Assert.False(anim.GetBool("Fire") || anim.GetBool("walk") || anim.GetBool("walkFwd"));
	}

	[Fact]
	public void SensorRaysFindThePlayerAndStepBack()
	{
		Scene.New("Level01");
		TempCheck check = Scene.Add<TempCheck>("Check");
		Collider player = Scene.Add<CapsuleCollider>("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0, 0, 5);
		Host.Frame(0.1f);
		Assert.True(check.goBack);
		player.transform.position = new Vector3(50, 0, 5);
		Host.Frame(0.1f);
		Assert.True(check.goBack);
		Collider wall = Scene.Add<Collider>("Wall");
		wall.transform.position = new Vector3(0, 0, 10);
		Host.Frame(0.1f);
		Assert.False(check.goBack);

		// Disabling the check freezes goBack, so only the test changes it. While it is false,
		// detect sits at (0, 0, 2); once it is true, detect jumps to the check's position (3, 0,
		// 0).
		check.enabled = false;
		check.transform.position = new Vector3(3, 0, 0);
		CollisionDetect detect = Scene.Add<CollisionDetect>("Detect");
		detect.goBack = check.gameObject;
		Scene.Frames(2);
		Assert.Equal(new Vector3(0, 0, 2), detect.transform.position);
		wall.enabled = false;
		player.transform.position = new Vector3(0, 0, 6);
		Host.Frame(0.1f);
		Assert.Equal(new Vector3(0, 0, 2), detect.transform.position);
		check.goBack = true;
		Host.Frame(0.1f);
		Assert.Equal(new Vector3(3, 0, 0), detect.transform.position);
	}

	static AudioSource Music(int music, AudioClip sound)
	{
		Scene.New("Level01");
		PlayerPrefs.SetInt("Music", music);
		AudioSource source = Scene.Add<AudioSource>("GameMusic");
		source.clip = new AudioClip();
		// The manager stays inactive while sound is assigned, so the field is set before
		// activation runs the component's Awake and OnEnable.
		GameObject manager = new GameObject("Manager");
		manager.SetActive(false);
		manager.AddComponent<MusicManager>().sound = sound;
		manager.SetActive(true);
		return source;
	}

	[Fact]
	public void MusicManagerSwapsTheClipOnlyWhenMusicIsSet()
	{
		AudioClip sound = new AudioClip();
		Assert.Equal(sound, Music(1, sound).clip);
		Assert.NotEqual(sound, Music(0, sound).clip);
	}

	[Fact]
	public void MusicSingletonPlaysSurvivesLoadsAndStaysSingle()
	{
		Scene.New("MainMenu");
		AudioSource music = Scene.Add<AudioSource>("Music");
		music.gameObject.AddComponent<MyUnitySingleton>();
		Host.Frame(0.1f);
		Assert.True(music.isPlaying);
		// The first Music object must still exist after LoadLevel. A second singleton is
		// destroyed, and Instance stays on the first.
		Application.LoadLevel("Level01");
		Host.Frame(0.1f);
		Assert.NotNull(GameObject.Find("Music"));
		Scene.Add<AudioSource>("Music2").gameObject.AddComponent<MyUnitySingleton>();
		Host.Frame(0.1f);
		Assert.Null(GameObject.Find("Music2"));
		Assert.Equal(music.gameObject, MyUnitySingleton.Instance.gameObject);
	}
}
