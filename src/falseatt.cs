/*
 * Marks an enemy as killed. BackToIDLE(1) retags it DEAD and destroys it two seconds later. DEAD
 * and dying write flags into its RAIN working memory.
 */
using UnityEngine;

public class falseatt : MonoBehaviour {

	RAIN.Core.AIRig agent;

	public bool dead;
	public bool deadByBullet;
	// Use this for initialization
	void Start () {
		deadByBullet = false;
		agent = GetComponentInChildren<RAIN.Core.AIRig>();
		dead = false; 
	}
	
	// Update is called once per frame
	void Update () {
		if (dead){
			Destroy(this.gameObject,2);
		}
		if (deadByBullet){
		// Once DEAD has run, the dead flag is written again every frame.
		agent.AI.WorkingMemory.SetItem<bool>("dead",true);
		}
	}
	public void FalseAttack(float att){	
	}
	
	public void BackToIDLE(float f){
		if (f==1){
			gameObject.tag = "DEAD";	
			dead = true;
		}
	}
	void DEAD(){
		deadByBullet = true;
	}
	public void dying(float f){
		if (f == 1){
			agent.AI.WorkingMemory.SetItem<bool>("dying",true);

		}
	}
}
