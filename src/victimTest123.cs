/*
 * Turns an enemy's sighting into the Meter flag in its RAIN working memory. A bar above 0.7 with
 * an InSight item starts walking and the sighting timers. Any bar at or below 0.7 forces Meter
 * false at the end of the frame.
 */
using UnityEngine;

public class victimTest123 : MonoBehaviour {

	CapsuleCollider col;

	public dfProgressBar stealthbar;
	public GameObject adam;
	Animator anim;
	float v;

	RAIN.Core.AIRig agent;

	bool InSight;

	public float timer;
	public float timer1;
	GameObject EnemyEye;
	// Use this for initialization
	void Start () {
		col = GetComponent<CapsuleCollider>();
		agent = GetComponentInChildren<RAIN.Core.AIRig>();
		anim = GetComponent<Animator>();
		timer = 7;
		timer1 = 3;
		EnemyEye = agent.AI.WorkingMemory.GetItem<GameObject>("InSight");
	}
	
	// Update is called once per frame
	void Update () {
		EnemyEye = agent.AI.WorkingMemory.GetItem<GameObject>("InSight");
		// The animator drives the collider's height and radius.
		col.height = anim.GetFloat("ColliderHeight");
		col.radius =anim.GetFloat("ColliderRadius");
		if (InSight){
			timer -= Time.deltaTime;
			timer1 -= Time.deltaTime;
			// After 7 seconds a bar under 0.5 sets Meter false and stops walking, then a bar over
			// 0.1 sets it true. With a bar of 0.3, true is written last, but the else branch below
			// still makes it false.
			if (timer<=0 ){
				if (stealthbar.Value <0.5f){
					agent.AI.WorkingMemory.SetItem<bool>("Meter",false);
					anim.SetBool("walk",false);
				}
				if (stealthbar.Value >0.1f){
					agent.AI.WorkingMemory.SetItem<bool>("Meter",true);
				}
				InSight = false;
			}
			// After 3 seconds in sight, a bar over 0.1 raises Meter early.
			if (timer1 <0 && stealthbar.Value >0.1f){
				agent.AI.WorkingMemory.SetItem<bool>("Meter",true);
			}
		}
		if ( stealthbar.Value > 0.7f){
			if (EnemyEye != null){
				anim.SetBool("walk",true);
				InSight = true;
			}
		}else{
			agent.AI.WorkingMemory.SetItem<bool>("Meter",false);
		}
}
}
