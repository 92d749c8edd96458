/*
 * Shows a quit confirmation over a frozen game. Every GUI pass sets the time scale to 0 and draws
 * a background, a question and three buttons: one quits the application, one resumes time and
 * loads the Loading scene, and one opens a store page. Pressing Escape instead reloads the level
 * whose index is saved under the loaded preference.
 */
using UnityEngine;

public class ExitGameGUI : MonoBehaviour {


	private GameObject admob;
	public GUIStyle Quit;
	public Rect QuitR;

	public GUIStyle yes;
	public Rect yesR;

	public GUIStyle no;
	public Rect noR;
	private bool isQuit;
	
	
	
	public GUIStyle Background;
	public Rect BackgroundR;

	

	public GUIStyle Game01;
	public Rect Game01R;

	public GUIStyle Game02;
	public Rect Game02R;
	

	
	private bool isMusic;




	// Use this for initialization
	void Start () {
	
		isQuit = false;
		isMusic = true;

	
	}
	
	// Update is called once per frame
	void Update () {


      
        if (Input.GetKeyDown(KeyCode.Escape)) 
       {
       // GetInt returns 0 for a missing key, so the first scene in the build list is loaded in
       // that case.
       int levelLoad = PlayerPrefs.GetInt("loaded");
         Application.LoadLevel(levelLoad);
         // OnGUI would freeze time again this frame, and the level keeps the time scale.
         enabled = false;
         Time.timeScale = 1f;

       }	
	}







	private  float native_width = 1280;
	private  float native_height = 800;


	void OnGUI()
	{
		Time.timeScale = 0f;
		
		// The ratios map the 1280x800 layout to the real screen. On 1920x1200 both are 1.5, so
		// every Rect is drawn one and a half times larger.
		float rx= Screen.width/native_width;
		float ry= Screen.height/native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1)); //Scale GUI using screen resolution
		
		GUI.Box(BackgroundR,string.Empty,Background);
		
		GUI.Label(QuitR,"Do you really want to Quit the game?",Quit);
				
		if(GUI.Button(yesR,"Roger",yes))
		{
         Application.Quit();

		}
		
		
		if(GUI.Button(noR,"Negative",no))
		{
			Time.timeScale = 1f;
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(Game01R,"Commando on Mission" ,Game01))
		{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
		

		}
		
	}
	
}
