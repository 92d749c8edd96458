/*
 * Draws the main menu with immediate-mode GUI scaled from a 1280x800 layout. The Campaign button
 * plays a click sound unless the PlayerPrefs key Sound is 1, then loads the scene SelectMission.
 */
using UnityEngine;

public class MainMenuGUI : MonoBehaviour
{
	
	private GameObject admob;
	private float native_width = 1280;
	private float native_height = 800;
	private float timer = 10.0f;
	public AudioClip sound;
	
	//Title
	public GUIStyle Title;
	public Rect TitleR;
	//Title1
	public GUIStyle Title1;
	public Rect Title1R;
	
	public GUIStyle Heading;
	public Rect HeadingR;
	
	public GUIStyle MusicOff;
	public Rect MusicOffR;
	
	public GUIStyle SoundOff;
	public Rect SoundOffR;
	
	public GUIStyle Quit;
	public Rect QuitR;
	
	public GUIStyle yes;
	public Rect yesR;
	
	public GUIStyle no;
	public Rect noR;
	
	public GUIStyle Background;
	public Rect BackgroundR;

	public GUIStyle BackSoldier;
	public Rect BackSoldierR;

	public GUIStyle Panel;
	public Rect PanelR;

	public GUIStyle NewGame;
	public Rect NewGameR;

	public GUIStyle Music;
	public Rect MusicR;

	public GUIStyle Sound;
	public Rect SoundR;

	public GUIStyle MoreGames;
	public Rect MoreGamesR;
	
	public GUIStyle Equip;
	public Rect EquipR;
	
	private bool isQuit;
	public bool isMusic;
	private bool isLoading;
	
	private int isSound;
	
	void Awake(){

	}
	
	void Start ()
	{
		isLoading = false;
		// Earlier scenes freeze time, and timeScale survives scene loads, so it is reset on entry.
		Time.timeScale = 1;
		isQuit = false;
		isMusic = true;

	}
	
	void Update ()
	{
		timer-=Time.deltaTime;
		
		if ( timer <= 0 ){

		}
	}
	
	void OnGUI(){
		
		// Greater depth than the completion and pause screens, so those draw above this menu.
		GUI.depth = 10;
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		
		// isLoading is assigned only in Start, and only to false.
		if(!isLoading){
			//BackGround
			GUI.Box(BackgroundR,string.Empty,Background);
			//BackSoldier
			GUI.Box(BackSoldierR,string.Empty,BackSoldier);
			//Panel
			GUI.Box(PanelR,string.Empty,Panel);
			//Heading
			GUI.Box(HeadingR,"Main Menu",Heading);
			
			//Play Button
			if(GUI.Button(NewGameR,"Campaign",NewGame))
			{
				// A stored Sound value of 1 means muted: the AudioSource is disabled. Any other
				// value, including 0 for a missing key, enables it and plays the click.
				if(PlayerPrefs.GetInt("Sound") == 1){
					gameObject.GetComponent<AudioSource>().enabled = false;
				}else if(PlayerPrefs.GetInt("Sound") != 1){
					Debug.Log(PlayerPrefs.GetInt("Sound"));
					gameObject.GetComponent<AudioSource>().enabled = true;
					audio.PlayOneShot(sound);
				}

				Application.LoadLevel("SelectMission");
			}
			
		}
		
	}
	
}
