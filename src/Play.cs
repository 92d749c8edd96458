/*
 * On any level click, sets static play, hides five level sprites and three buttons, shows the
 * loading sprite, then loads Level01–Level03 by control name.
 */
using UnityEngine;

public class Play : MonoBehaviour
{
	public dfButton [] buttons;
	public dfTextureSprite	[] levels;
	public dfTextureSprite loading;
	public static bool play;

	void Start(){
		play = false;
	}

	public void OnClick( dfControl control, dfMouseEventArgs mouseEvent )
	{
		play = true;
		for(int i=0;i<5;i++){
			levels[i].IsVisible = false;
		}

		for(int j=0;j<3;j++){
			buttons[j].IsVisible = false;
		}

		loading.IsVisible = true;


		if(control.name == "lvl1"){
			Application.LoadLevel("Level01");
		}

		if(control.name == "lvl2"){
			Application.LoadLevel("Level02");
		}

		if(control.name == "lvl3"){
			Application.LoadLevel("Level03");
		}

		

	}
}
