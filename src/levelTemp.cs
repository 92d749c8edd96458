/*
 * Draws a Level button that shows or hides three buttons loading Level01, Level02 or Level03.
 */
using UnityEngine;

public class levelTemp : MonoBehaviour {
	public GUIStyle Level1;
	public Rect Level1R;
	
	public GUIStyle Level2;
	public Rect Level2R;
	
	public GUIStyle Level3;
	public Rect Level3R;

	public GUIStyle Levelbtn;
	public Rect LevelbtnR;

	public static bool levelMenu;

	float native_width = 1280;
	float native_height = 800;
	// Use this for initialization
	void Start () {
		levelMenu = false;
	}
	
	// Update is called once per frame
	void Update () {}

	void OnGUI(){
		// Scales GUI laid out at 1280x800 to the real screen, so the Rect fields are in that
		// layout.
		float wScale = Screen.width / native_width;
		float hScale = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, 
		                            new Vector3 (wScale, hScale, 1));
		// levelMenu is static, so every instance shares the open state.
		if (GUI.Button (LevelbtnR, "Level",Levelbtn)){
			levelMenu = !levelMenu;
		}
		if (levelMenu) {
			if(GUI.Button(Level1R,"Level 01",Level1)){
				Application.LoadLevel("Level01");
			}
			if (GUI.Button (Level2R, "Level 02", Level2)){
				Application.LoadLevel("Level02");
			}
			if(GUI.Button(Level3R,"Level 03",Level3)){
				Application.LoadLevel("Level03");
			}
		}
	}
}
