/*
 * Handles dfControl clicks by exact control name. Rsetart reloads the current scene and Menu loads
 * build index 0, both after restoring time. Pause freezes time, swaps the pause button for the
 * paused sprite, disables CF and mutes the camera; resume reverses each step.
 */
using UnityEngine;

public class PanelEvents : MonoBehaviour
{

	public dfTextureSprite 		paused;
	public dfButton 			pause;
	public GameObject			CF;
	public GameObject 			camera;
	
	public void OnClick( dfControl control, dfMouseEventArgs mouseEvent )
	{
		
		if(control.name == "Next"){
			
		}
		
		if(control.name == "Rsetart"){
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
		}
		
		if(control.name == "Menu"){
			Time.timeScale = 1;
			Application.LoadLevel(0);
		}
		
		if(control.name == "Quit"){

		}


		if(control.name == "pause"){
			Time.timeScale = 0;
			pause.IsVisible = false;
			paused.IsVisible = true;
			paused.GetComponent<dfTweenFloat>().Play();
			CF.SetActive(false);
			camera.GetComponent<AudioSource>().mute = true;
			
		}

		if(control.name == "resume"){
			camera.GetComponent<AudioSource>().mute = false;
			Time.timeScale = 1;
			pause.IsVisible = true;
			paused.IsVisible = false;
			CF.SetActive(true);
		}
	}
}
