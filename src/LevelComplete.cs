/*
 * Shows a mission-complete screen once the static isComplete flag turns true, and grants the
 * mission's experience reward. Start picks the reward from the loaded scene name, reads the saved
 * total and resets the flag. Update then shows one ad, writes PlayerPrefs completion and unlock
 * keys for the first three island scenes, and freezes time. OnGUI draws the scaled panel, the
 * next-mission image and briefing, and the restart and menu buttons. It also adds the reward to
 * the PlayerPrefs key TotalExperience, guarded so the addition happens once per scene load.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class LevelComplete : MonoBehaviour {

	/// <summary>
	/// Experience granted for this scene, chosen in Start; it stays 0 for any scene name not in
	/// Start's list, such as "island rocky low 1".
	/// </summary>
	private int LScore;
	private int totalExperience;
	/// <summary>
	/// Static, so it outlives scene loads and is shared with PauseG, which hides its pause button
	/// while this is true; Start resets it for each new scene.
	/// </summary>
	public static bool isComplete = false;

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

	public AudioClip Accomplished;

	AudioSource audio;
	//BackGround
	public GUIStyle backGround;
	public Rect backGroundR;

	//Complete Description
	public GUIStyle BriefLabel;
	public Rect BriefLabelR;

	//Mission Name Label
	public GUIStyle NameLabel;
	public Rect NameLabelR;

	//Next Mission Image
	public GUIStyle MissImage;
	public Rect MissImageR;

	//Buttons
	public GUIStyle restart;
	public Rect restartR;

	public GUIStyle MainMenu;
	public Rect MainMenuR;

	public GUIStyle Next;
	public Rect NextR;

	//Scores
	public GUIStyle LevelScoreLab;
	public Rect LevelScoreLabR;

	public GUIStyle TotalScore;
	public Rect TotalScoreR;

	/// <summary>
	/// Reference resolution the Rect fields are authored in; OnGUI scales everything from these
	/// units to the real screen.
	/// </summary>
	private float native_width = 1280;
	private float native_height = 800;
	/// <summary>
	/// Set after the reward is added so that repeated OnGUI calls do not add it again.
	/// </summary>
	private bool tog;
	/// <summary>
	/// Shared by Update and OnGUI so the ad is shown at most once; it is cleared only after a
	/// successful Show.
	/// </summary>
	private bool once;

	//Canvas
	public GameObject CanvasRef;

	void Awake(){
		once = true;
		// Update activates child 0 of this object, so the scene needs an object named "Canvas"
		// with at least one child for the completion path to run.
		CanvasRef = GameObject.Find("Canvas");
	}
	
	// Use this for initialization
	void Start () {
		// Time.timeScale persists across scene loads, and this screen sets it to 0, so it is
		// restored here at scene start.
		Time.timeScale = 1;
		//Give Experience on Campaign Complete
		if ( (Application.loadedLevelName == "Scene 2 Survive") ) {
			LScore = 200;
		}else if ( (Application.loadedLevelName == "Scene 3 Survive") ) {
			LScore = 600;
		}else if ( (Application.loadedLevelName == "Scene 4 Survive") ) {
			LScore = 1000;
		}else if ( (Application.loadedLevelName == "Scene 5 Survive") ) {
			LScore = 1500;
		}else if ( (Application.loadedLevelName == "Scene 6 Survive") ) {
			LScore = 1800;
		}else if ( (Application.loadedLevelName == "Scene 2 Eliminate") ) {
			LScore = 200;
		}else if ( (Application.loadedLevelName == "Scene 3 Eliminate") ) {
			LScore = 600;
		}else if ( (Application.loadedLevelName == "Scene 4 Eliminate") ) {
			LScore = 1000;
		}else if ( (Application.loadedLevelName == "Scene 5 Eliminate") ) {
			LScore = 1500;
		}else if ( (Application.loadedLevelName == "Scene 6 Eliminate") ) {
			LScore = 1800;
		}else if ( (Application.loadedLevelName == "Scene 2 Defend") ) {
			LScore = 350;
		}else if ( (Application.loadedLevelName == "Scene 3 Defend") ) {
			LScore = 700;
		}else if ( (Application.loadedLevelName == "Scene 4 Defend") ) {
			LScore = 1150;
		}else if ( (Application.loadedLevelName == "Scene 5 Defend") ) {
			LScore = 1600;
		}else if ( (Application.loadedLevelName == "Scene 6 Defend") ) {
			LScore = 2000;
		}
		tog = false;
		// PlayerPrefs.GetInt returns 0 when the key has never been written, so a first play starts
		// from zero.
		totalExperience = PlayerPrefs.GetInt("TotalExperience");
		isComplete = false;
	}

	void Update(){
		if(isComplete){
			CanvasRef.transform.GetChild(0).transform.gameObject.SetActive(true);
			if(once){
				// If no ad is ready, once stays true and the check repeats on later frames until
				// one can be shown.
				if(Advertisement.IsReady()){
					Advertisement.Show();
					once = false;
				}
			}

			//Adding Achievements
			if(Application.loadedLevelName == "island rocky low 1"){
				PlayerPrefs.SetInt("Level1Com",1);//Complete Mission 01
				PlayerPrefs.SetInt("Level2",1);//Unlock Level 2
			}

			if(Application.loadedLevelName == "island rocky low 2"){
				PlayerPrefs.SetInt("Level2Com",1);//Complete Mission 02
				PlayerPrefs.SetInt("Level3",1);//Unlock Level 3

			}

			if(Application.loadedLevelName == "island rocky low 3"){
				PlayerPrefs.SetInt("Level3Com",1);//Complete Mission 03
				PlayerPrefs.SetInt("Level4",1);//Unlock Level 4
			}

			// Freezes gameplay behind the completion screen; Start of the next scene load sets it
			// back to 1.
			Time.timeScale = 0;
		}
	}

	void OnGUI(){

		// Lower depth draws on top, so this panel covers GUI at greater depth; PauseG's -1000 is
		// lower, but PauseG draws nothing while isComplete is true.
		GUI.depth = -120;
		// Screen.width is an int divided by a float, so the result is fractional; e.g. 1920x1200
		// gives rx = ry = 1.5.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));

		if(isComplete){

			if(once){
				if(Advertisement.IsReady()){
					Advertisement.Show();
					once = false;
				}
			}


			//BackGround
			GUI.Box(backGroundR,string.Empty,backGround);

			//Mission Name
			GUI.Label(NameLabelR, Application.loadedLevelName + " Completed",NameLabel);

			//MissionCamera
			if(Application.loadedLevelName == "island rocky low 1"){
				// The texture is reloaded from Resources on every OnGUI call and cast to Texture2D
				// before being set on both style states.
				MissImage.normal.background = (Texture2D) Resources.Load("Mission02",typeof(Texture2D));
				MissImage.active.background = (Texture2D) Resources.Load("Mission02",typeof(Texture2D));
				GUI.Box(MissImageR,"Next Mission: 02",MissImage);
				//Mission Description
				GUI.Label(BriefLabelR,M2Brief,BriefLabel);
			}

			if(Application.loadedLevelName == "island rocky low 2"){
				MissImage.normal.background = (Texture2D) Resources.Load("Mission03",typeof(Texture2D));
				MissImage.active.background = (Texture2D) Resources.Load("Mission03",typeof(Texture2D));
				GUI.Box(MissImageR,"Next Mission: 03",MissImage);
				//Mission Description
				GUI.Label(BriefLabelR,M3Brief,BriefLabel);
			}

			if(Application.loadedLevelName == "island rocky low 3"){
				MissImage.normal.background = (Texture2D) Resources.Load("Mission04",typeof(Texture2D));
				MissImage.active.background = (Texture2D) Resources.Load("Mission04",typeof(Texture2D));
				GUI.Box(MissImageR,"Next Mission: 04",MissImage);
				//Mission Description
				GUI.Label(BriefLabelR,M4Brief,BriefLabel);
			}

			if(Application.loadedLevelName == "island rocky low 4"){
				MissImage.normal.background = (Texture2D) Resources.Load("Mission05",typeof(Texture2D));
				MissImage.active.background = (Texture2D) Resources.Load("Mission05",typeof(Texture2D));
				GUI.Box(MissImageR,"Next Mission: 05",MissImage);
				//Mission Description
				GUI.Label(BriefLabelR,M5Brief,BriefLabel);
			}

			// The final scene "5" has no next-mission image, only a closing message.
			if(Application.loadedLevelName == "5"){
				//Mission Description
				GUI.Label(BriefLabelR,"Congratulations: You've proven your worth. I'll make sure you get what you deserve.\n\nOver and Out\nCaptain.",BriefLabel);
			}

			//Buttons
			Time.timeScale = 0;

			if(GUI.Button(restartR,"Start Again",restart))
			{
				// Restored before reloading because timeScale carries over into the reloaded
				// scene.
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			
			// Unlike Start Again, this loads the scene without touching Time.timeScale, which is 0
			// at this point.
			if(GUI.Button(MainMenuR,"Main Menu",MainMenu))
			{
				Application.LoadLevel("MainMenu");
			}

			//Scores
			GUI.Label(LevelScoreLabR,"Mission Stats\n\nExperience:  "+LScore+"",LevelScoreLab);

			// Example: on "Scene 3 Defend" with a saved total of 1000, TotalExperience becomes
			// 1700 on the first call only.
			if(!tog){
				GainExperience(LScore);
				tog=true;
			}
			
			// Read straight from PlayerPrefs so the label shows the total after the reward was
			// added.
			GUI.Label(TotalScoreR,"Total Experience:  "+PlayerPrefs.GetInt("TotalExperience")+"",TotalScore);

		}
	}

	void GainExperience(int Exp){
		// Re-reads the stored value rather than using the field cached in Start, then writes the
		// sum back.
		totalExperience = PlayerPrefs.GetInt("TotalExperience");
		totalExperience+=Exp;
		PlayerPrefs.SetInt("TotalExperience",totalExperience);
	}

}
