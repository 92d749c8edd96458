/*
 * Handlers for a UI control's press and release: they set and clear BotControlScript.fire and the
 * Animator's "Fire" flag on adam while the control is held.
 */
using UnityEngine;

public class Fire : MonoBehaviour {

	public GameObject adam;
	private Animator anim;
	// Use this for initialization
	void Start () {
		anim = adam.GetComponent<Animator>();
	}
	
	public void OnMouseDown(dfControl control, dfMouseEventArgs mouseEvent)
	{
		adam.GetComponent<BotControlScript>().fire = true;
		anim.SetBool("Fire", true);
	}
	
	public void OnMouseUp(dfControl control, dfMouseEventArgs mouseEvent)
	{
		adam.GetComponent<BotControlScript>().fire = false;
		anim.SetBool("Fire", false);
	}
}
