/*
 * Makes this character chase and fire at Adam by distance. From 4 to 8 units it walks to him by
 * navmesh, under 4 it faces him and fires, and beyond 8 it stops.
 */
using UnityEngine;

public class checkNavmesh : MonoBehaviour {

	NavMeshAgent nav;
	public Transform Adam;

	Animator anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		nav = GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
		float dist = Vector3.Distance(this.transform.position,Adam.position);
		Debug.Log(dist);
		if (dist <=8 && dist >=4 ){
			this.transform.LookAt(Adam.position);
			nav.SetDestination(Adam.position);
			anim.SetBool("walk",true);
			anim.SetBool("walkFwd",true);
			anim.SetBool("Fire",false);
		}else if(dist <4){
			this.transform.LookAt(Adam.position);
			anim.SetBool("Fire",true);
		}else{
			anim.SetBool("walk",false);
			anim.SetBool("walkFwd",false);
			anim.SetBool("Fire",false);
		}
	}
}
