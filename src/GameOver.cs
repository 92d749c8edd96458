/*
 * Shows a game-over screen once the static isOver flag is raised, which HealthManager does when
 * health runs out. While the flag is set, Update tries each frame to show one ad and keeps time
 * frozen. OnGUI draws a panel laid out for 1280x800 and scaled to the screen, with buttons that
 * unfreeze time and load a scene.
 */
using UnityEngine;


public class GameOver : MonoBehaviour {

    public static bool isOver = false;

    public GUIStyle gOver_back;
    public Rect gOver_backR;

    public GUIStyle gOver_Pan;
    public Rect gOver_PanR;

    public GUIStyle gOver_btn;
    public Rect gOver_btnR;

    public GUIStyle restart;
    public Rect restartR;

    public GUIStyle MainMenu;
    public Rect MainMenuR;

    public GameObject CanvasRef;

    private int load;

    private bool once;

    private float native_width = 1280f;
    private float native_height = 800f;

	// Use this for initialization
	void Awake () {
        once = true;
	}

    void Start()
    {
        CanvasRef = GameObject.Find("Canvas");
        // isOver is static, so it keeps its value across scene loads; resetting it here stops a
        // reloaded level from opening on the game-over screen.
        isOver = false;
        load = 1;

    }
	
	// Update is called once per frame
	void Update () {
        if (isOver == true)
        {
            // once becomes false only after an ad is shown; if neither ad type is available it
            // stays true and the check repeats next frame.
            if (once == true)
            {
                if (Heyzap.HZVideoAd.isAvailable())
                {
                    Heyzap.HZVideoAd.show();
                    once = false;
                }
                else if (Heyzap.HZInterstitialAd.isAvailable())
                {
                    Heyzap.HZInterstitialAd.show();
                    once = false;
                }
            }
            Time.timeScale = 0;
        }
	}

    void OnGUI()
    {
        GUI.depth = -1000;
        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
        if (isOver == true)
        {
            CanvasRef.transform.GetChild(0).transform.gameObject.SetActive(true);

            if (load == 1)
            {
            }
            Time.timeScale = 0;
            GUI.Box(gOver_backR, "Game Over", gOver_back);
            GUI.Box(gOver_PanR, string.Empty, gOver_Pan);

            GUI.Button(gOver_btnR, string.Empty, gOver_btn);

           if (GUI.Button(restartR, "Restart Mission", restart))
           {
               // timeScale is global and persists across loads, so it is restored to 1 before
               // loading or the new scene would start frozen.
               Time.timeScale = 1;
               Application.LoadLevel(Application.loadedLevel);
            }

           if (GUI.Button(MainMenuR, "Main Menu", MainMenu))
           {
               Time.timeScale = 1;
               Application.LoadLevel("Loading");
           }


        }
    }
}
