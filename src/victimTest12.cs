/*
 * Holds an enemy's combat and alert reactions, reached through its public methods. Fire(1) spawns
 * the muzzle effect at Shoot_point, plays the pistol sound and counts shots. AlertVoice(1) reacts
 * once. Searched(1) counts searches and sets searching, and CountZero clears that count.
 */
using UnityEngine;
using System;

public class victimTest12 : MonoBehaviour {

	CapsuleCollider col;
	public dfTextureSprite gameOver;
	public GameObject CF;
	public dfProgressBar stealthbar;
	public GameObject adam;
	Animator anim;
	float v;
	RAIN.Core.AIRig agent;
	bool InSight;
	bool bigeye;
	public float timer;
	public float timer1;
	public float AlertTimer;
	public GameObject Shoot_point;
	public GameObject muzzle;
	GameObject EnemyEye;
	GameObject fireEye;
	public AudioSource audio;
	int rand;
	int  count;
	public bool togSearch ;
	public bool searching ;
	public bool Moving ;
	public bool Alerted ;

	public GameObject objSearch;
	public int countFire;
	public AudioClip pistol_sound;
	public AudioClip alert_voice1;
	public AudioClip alert_voice2;
	public int countSearch;
	// Use this for initialization
	void Start () {
		Alerted = false;
		AlertTimer = 15;
		countFire =0;
		countSearch =0;
		togSearch = true;
		bigeye = false;
		searching = false;
		agent = gameObject.GetComponent<RAIN.Core.AIRig>();
		col = GetComponent<CapsuleCollider>();
		// This second lookup replaces the first, so agent comes from this object or its children.
		agent = GetComponentInChildren<RAIN.Core.AIRig>();
		anim = GetComponent<Animator>();
		timer = 7;
		timer1 = 2;
		// Both items are read once here and are not refreshed later.
		EnemyEye = agent.AI.WorkingMemory.GetItem<GameObject>("InSight");
		fireEye= agent.AI.WorkingMemory.GetItem<GameObject>("Fire");
	}

	public void Fire(float f){
		if (f ==1){
			Instantiate(muzzle,Shoot_point.transform.position,Shoot_point.transform.rotation);
			audio.PlayOneShot(pistol_sound);	
			countFire++;
			f =0;
		}
	}
	public void AlertVoice(float f){
		if (f == 1){
			count++;
			// count only grows, so only the first AlertVoice(1) spawns objSearch at Adam's pose
			// and plays a voice. Integer Range(1,3) gives 1 or 2, picking one of the two clips.
			if(count == 1){
				Instantiate(objSearch,adam.transform.position,adam.transform.rotation);
				rand = UnityEngine.Random.Range(1,3);
				if (rand == 1){
					audio.PlayOneShot(alert_voice1);
				}
				if (rand ==2){
					audio.PlayOneShot(alert_voice2);
				}
			}
			f =0;
		}
	}

	public void Searched(float foo){
		if (foo ==1){
			countSearch++;
			searching = true;
		}
	}

	public void CountZero() {
		countSearch = 0;
	}
}
