/*
 * Sets the Animator's "Climb" flag on any collider entering this trigger and clears "Climb" and
 * "Jump" when it leaves; tog, set true in Start, gates entry, and the collider needs an Animator.
 */
using UnityEngine;

public class Climb : MonoBehaviour {
bool tog;
	// Use this for initialization
	void Start () {
	tog = true;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider col)
	{
	if(tog)
	{
		if(col.gameObject.GetComponent<Animator>().GetBool("Climb") == false)
		{
			col.gameObject.GetComponent<Animator>().SetBool("Climb", true);
			
			// Jump is read only on the entry frame.
			if(CFInput.GetButtonDown("Jump"))
			{
				col.gameObject.transform.LookAt(gameObject.transform);
			}
		}
		
	
	}
		
	}
	
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.GetComponent<Animator>().GetBool("Climb") == true)
		{
			col.gameObject.GetComponent<Animator>().SetBool("Climb", false);
			col.gameObject.GetComponent<Animator>().SetBool("Jump", false);
		}
	}
	
	
	
}
