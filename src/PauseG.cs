/*
 * Draws an in-game pause button and pause menu, hidden whenever GameOver.isOver,
 * LevelComplete.isComplete or InExitGameGUI.isQuit is true. Pausing shows an ad if one is ready,
 * sets the static isPaused and freezes time. While paused, each OnGUI call deactivates the found
 * controller object and draws the resume, restart and menu buttons and the briefing for scenes "1"
 * to "5". Resume reactivates that object and restores time.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PauseG : MonoBehaviour {

	private float native_width = 1280;
	private float native_height = 800;

	public GUIStyle guiBox;
	public Rect guiBoxR;
	
	public GUIStyle MissionDesc;
	public Rect MissionDescR;

	public GUIStyle pause_btn;
	public Rect pause_btnR;

	/// <summary>
	/// Static so other scripts can read it; Start resets it because statics outlive scene loads.
	/// </summary>
	public static bool isPaused = false;

	public GUIStyle resume;
	public Rect resumeR;
	
	public GUIStyle restart;
	public Rect restartR;
	
	public GUIStyle MainMenu;
	public Rect MainMenuR;
	
	private GameObject control;
	private int load;
	
	//Mission Descriptions
	private string M1Brief = "Difficulty: Easy\n\n" +
		"Alright Lieutenant! This is the start of your Campaign. Your first mission's objective is to attack at the Enemy Basecamp at midnight. Mission will be completed once you take all the soldiers down.\n\n" +
			"Over and Out\nCaptain.";
	
	private string M2Brief = "Difficulty: Medium\n\n" +
		"Well Done LT.! Good work out there. Everything is going according to the plan. Your Second mission's objective is to take down the enemy's soldiers to gain access inside the Basecamp.\n\n" +
			"Over and Out\nCaptain.";
	
	private string M3Brief = "Difficulty: Hard\n\n" +
		"Great Work LT.! You've successfully gained access of the Basecamp. Your third mission's objective is to infiltrate the Basecamp. Just be careful. Enemy have there soldiers appointed on top of the Watch Towers.\n\n" +
			"Over and Out\nCaptain.";
	
	private string M4Brief = "Difficulty: Extreme\n\n" +
		"Get out of the base camp ASAP. Sending you the coordinates to the secret passage way out of the base camp. This is the most difficult mission of your Campaign. Take care kid.\n\n" +
			"Over and Out\nCaptain.";
	
	private string M5Brief = "Difficulty: Hard\n\n" +
		"Getting out of the Base camp was not an easy job but you were able to do it very well. We're gonna drop you off at the Enemy Aircrafts Carrier. Take down all the enemies. This is the last mission of your Campaign.\n\n" +
			"Over and Out\nCaptain.";
	
	// Use this for initialization
	void Awake ()
	{
		// Initializing in Awake gives the ad service time to become ready before the first pause
		// click.
		Advertisement.Initialize("YOUR_GAME_ID");
	}
	
	void Start ()
	{
		
		load = 1;
		// Find returns null if no active object has this name, which is why every later use checks
		// for null.
		control = GameObject.Find("CF-Complete-Physics-Platformer");
		isPaused = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isPaused){
		}else if(!isPaused){
			load = 1;
		}
		
	}
	
	void OnGUI()
	{
		// The lowest depth among these GUI scripts, so the pause menu draws above all of them.
		GUI.depth = -1000;
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		
		if(!GameOver.isOver && !LevelComplete.isComplete && !InExitGameGUI.isQuit){
			if(!isPaused){
				if(GUI.Button(pause_btnR,string.Empty,pause_btn))
				{
					// When no ad is ready the game still pauses, just without an ad.
					if(Advertisement.IsReady()){
						Advertisement.Show();
					}
					isPaused = true;
					Time.timeScale = 0;
				}
				
			}else{
				
				if(load == 1){
					
				}
				
				if(control != null){
					// Repeated on every OnGUI call while paused; deactivating an already inactive
					// object changes nothing.
					control.gameObject.SetActive(false);
				}
				
				Time.timeScale = 0;
				
				GUI.Box(guiBoxR,"Paused",guiBox);
				if(GUI.Button(resumeR,"Resume Mission",resume))
				{
					// Only reactivates if it is currently inactive, so resume is harmless when the
					// object was never disabled.
					if(control != null && !control.gameObject.activeInHierarchy){
						control.SetActive(true);
					}
					isPaused = false;
					Time.timeScale = 1;
					load = 1;
				}
				
				if(GUI.Button(restartR,"Start Again",restart))
				{
					Time.timeScale = 1;
					Application.LoadLevel(Application.loadedLevel);
				}
				
				if(GUI.Button(MainMenuR,"Main Menu",MainMenu))
				{
					Time.timeScale = 1;
					// Unlike the completion screen, this goes to the scene "Loading" and restores
					// time first.
					Application.LoadLevel("Loading");
				}
				
				//MissionCamera
				if(Application.loadedLevelName == "1"){
					//Mission Description
					GUI.Box(MissionDescR,"Mission: 01 Objective\n\n"+M1Brief+"",MissionDesc);
				}
				
				if(Application.loadedLevelName == "2"){
					//Mission Description
					GUI.Box(MissionDescR,"Mission: 02 Objective\n\n"+M2Brief+"",MissionDesc);
				}
				
				if(Application.loadedLevelName == "3"){
					//Mission Description
					GUI.Box(MissionDescR,"Mission: 03 Objective\n\n"+M3Brief+"",MissionDesc);
				}
				
				if(Application.loadedLevelName == "4"){
					//Mission Description
					GUI.Box(MissionDescR,"Mission: 04 Objective\n\n"+M4Brief+"",MissionDesc);
				}
				
				if(Application.loadedLevelName == "5"){
					//Mission Description
					GUI.Box(MissionDescR,"Mission: 05 Objective\n\n"+M5Brief+"",MissionDesc);
				}
				
			}
			
		}



	}
}
