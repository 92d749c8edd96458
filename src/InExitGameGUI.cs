/*
 * Runs a pause-and-quit overlay driven by the static isQuit flag, which Escape toggles. Update
 * rewrites the time scale every frame: 0 while the flag is set and 1 otherwise. OnGUI draws the
 * dialog only while the flag is set. NO clears the flag so the next Update resumes play, and YES
 * quits the application.
 */
using UnityEngine;


public class InExitGameGUI : MonoBehaviour {
	private bool toggleAdd;
	public GUIStyle Quit;
	public Rect QuitR;

	public GUIStyle yes;
	public Rect yesR;

	public GUIStyle no;
	public Rect noR;
	/// <summary>
	/// Static, so every instance and other classes share it. Each instance's Start resets it to
	/// false.
	/// </summary>
	public static bool isQuit;
	
	
	
	public GUIStyle Background;
	public Rect BackgroundR;

	

	public GUIStyle Game01;
	public Rect Game01R;

	public GUIStyle Game02;
	public Rect Game02R;
	

	
	private bool isMusic;




	void Awake () {
	
	}
	// Use this for initialization
	void Start () {
	toggleAdd = true;
		isQuit = false;
		isMusic = true;

	
	}
	
	// Update is called once per frame
	void Update () {

	
        if (Input.GetKeyDown(KeyCode.Escape)) 
       {

       	isQuit = !isQuit;
      
	     }
		 if(isQuit){
		Time.timeScale = 0;
		}
	else if(!isQuit){
		toggleAdd = true;
		Time.timeScale = 1;

		}

	}






	private  float native_width = 1280;
	private  float native_height = 800;


	void OnGUI()
	{
	// A lower depth draws this dialog on top of OnGUI output from scripts with a higher depth.
	GUI.depth = -1200;

		float rx= Screen.width/native_width;
		float ry= Screen.height/native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1)); //Scale GUI using screen resolution

		if(isQuit)
		{
		Time.timeScale = 0;
		GUI.Box(BackgroundR,string.Empty,Background);
		
		GUI.Label(QuitR,"Do you really want to Quit the game?",Quit);
				
		if(GUI.Button(yesR,"YES",yes))
		{
         Application.Quit();
		}
		if(GUI.Button(noR,"NO",no))
		{
		     isQuit = !isQuit;
		}

		if(GUI.Button(Game01R,"Commando on Mission" ,Game01))
		{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");

		}

		}
		
	}
}
