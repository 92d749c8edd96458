/*
 * Tracks the player's health, kills and level progress, and draws them as a HUD laid out for
 * 1280x800 and scaled to the screen. Other code reports events through ApplyDamage, ProgressUpdate
 * and EnemyDodge, and Update turns those counters into bar widths each frame. Update also checks
 * two end states. Health at or below 1 freezes time and raises GameOver.isOver. Killing every
 * enemy or running out the level timer plays a sound once, waits comTimer seconds, then freezes
 * time and raises LevelComplete.isComplete.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour {

    private bool toggleTimer = false;

    public GUIStyle health;
    public Rect healthR;

    public GUIStyle Timer;
    public Rect TimerR;

    public GUIStyle Emp;
    public Rect EmpR;

    public GUIStyle ComThumb;
    public Rect ComThumbR;

    public GUIStyle HLab;
    public Rect HLabR;

    public GUIStyle LProg;
    public Rect LProgR;

    public GUIStyle LProgLab;
    public Rect LProgLabR;

    public GUIStyle Enem;
    public Rect EnemR;

    public GUIStyle Map;
    public Rect MapR;

    public GUIStyle Measure;
    public Rect MeasureR;

    public int totalEnemies;
    private int progressStep;
    public float totalHealth;
    public float totalProgress;

    private int killed;

    private int enemies;
    private int dodge;
    private int dodgeReq;
    public AudioClip Accomplished;
    private AudioSource audio;

    private GameObject commando;

    public float comTimer;

    public float levelTimer = 25.0f;

    private bool tog = true;


    public float native_width = 1280f;
    public float native_height = 800f;

    void Start()
    {

        if (this.GetComponent<AudioSource>() == null)
        {
            this.gameObject.AddComponent(typeof(AudioSource));
        }
        audio = this.GetComponent<AudioSource>();

        toggleTimer = false;
        commando = GameObject.FindGameObjectWithTag("Player");

        comTimer = 3.0f;

        killed = 0;

        // The enemy count depends on the scene name; a scene matching none of these keeps the
        // inspector value of totalEnemies.
        if (Application.loadedLevelName == "island rocky low 1")
        {
            totalEnemies = 16;
            dodgeReq = 1000;
        }

        if (Application.loadedLevelName == "island rocky low 2")
        {
            totalEnemies = 18;
            dodgeReq = 1000;
        }

        if (Application.loadedLevelName == "island rocky low 3")
        {
            totalEnemies = 24;
            dodgeReq = 1000;
        }

        if (Application.loadedLevelName == "island rocky low 4")
        {
            totalEnemies = 28;
            dodgeReq = 1000;
        }

        totalHealth = 300.0f;
        totalProgress = 0.0f;

        // This is integer division: with 16 enemies the step is 260 / 16 = 16, so clearing the
        // level fills the progress bar to 256 rather than exactly 260.
        progressStep = 260 / totalEnemies;

        // enemies keeps the starting count because ProgressUpdate decrements totalEnemies on each
        // kill; the completion check compares killed against this fixed copy.
        enemies = totalEnemies;
         
    }

    void Update()
    {
        if (toggleTimer == true)
        {
            levelTimer = levelTimer - Time.deltaTime;
        }


        // Where the in-game exit GUI is in the scene, it toggles the flag itself.
        if (Input.GetKeyDown(KeyCode.Escape) && FindObjectOfType(typeof(InExitGameGUI)) == null)
        {
            InExitGameGUI.isQuit = !InExitGameGUI.isQuit;
        }

        // The health bar's width is the raw health value, so 300 health draws a 300-unit bar in
        // the 1280x800 layout and damage shrinks it directly.
        healthR.width = totalHealth;

        if (totalHealth <= 1)
        {
            if (GameObject.Find("CF-FPP") != null)
            {
                GameObject.Find("CF-FPP").SetActive(false);
            }

            Time.timeScale = 0;
            GameOver.isOver = true;
        }

        LProgR.width = totalProgress;

        if ((killed >= enemies) || (levelTimer <= 0))
        {
            // tog lets the completion sound play only on the first frame this branch is reached.
            if (tog == true)
            {
                audio.PlayOneShot(Accomplished);
                tog = false;
            }
            // This countdown uses scaled time, so it advances only while timeScale is nonzero;
            // after the 3 seconds set in Start, the level is frozen and marked complete.
            comTimer -= Time.deltaTime;

            if (comTimer <= 0)
            {
                    if (GameObject.Find("CF-FPP") != null)
                    {
                        GameObject.Find("CF-FPP").SetActive(false);
                    }
                    Time.timeScale = 0;
                    LevelComplete.isComplete = true;
            }

        }
    }

    void OnGUI()
    {
        GUI.depth = -100;
        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));

        if (toggleTimer == true)
        {
            GUI.Box(TimerR, "Survive: " + Mathf.RoundToInt(levelTimer).ToString() + " Seconds", Timer);
        }

        GUI.Label(MapR, string.Empty, Map);

        GUI.Label(EmpR, string.Empty, Emp);

        GUI.Label(healthR, string.Empty, health);

        GUI.Label(HLabR, string.Empty + totalHealth + "/300", HLab);

        GUI.Label(LProgR, string.Empty, LProg);

        GUI.Label(LProgLabR, "Level Progress", LProgLab);

        GUI.Label(EnemR, "Enemies: " + killed + " / " + enemies + string.Empty, Enem);

        GUI.Label(ComThumbR, string.Empty, ComThumb);
    }

    public void ApplyDamage(float damage)
    {
        totalHealth -= damage;
    }

    public void ProgressUpdate()
    {
        killed++;
        totalEnemies--;
        // Progress grows by progressStep per kill, with no clamp against the bar's full width.
        totalProgress += progressStep;
    }

    public void EnemyDodge()
    {
        dodge++;
    }

}
