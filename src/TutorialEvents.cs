/*
 * Steps a player through the tutorial, one stage per click on a dfControl. Each click advances
 * count and resumes time and look. Stages one to four each unlock one touch zone (jump, crouch,
 * camera right, camera left) and tween in the matching message. Stages five and six set up target
 * boxes and cover, then Update runs a countdown that hides their messages, with stage six chaining
 * a third message before it ends.
 */
using UnityEngine;

public class TutorialEvents : MonoBehaviour
{

    public const int ZONE_JUMP = 0;
    public const int ZONE_CROUCH = 1;
    public const int ZONE_CAM_LEFT = 2;
    public const int ZONE_CAM_RIGHT = 3;

    public dfTextureSprite[] messages;
    public GameObject Adam, Box1, Box2,Box3,vinct;
    public int count;
	
    public TouchController ctrl;


    Animator anim;
    bool timerDisplay;
    public float timer;

	// Use this for initialization
	void Start ()
    {
        // TestAttack1.over is static and survives scene loads, so clearing it here keeps an
        // earlier result from ending this tutorial on the first click.
        TestAttack1.over = false;
        anim = Adam.GetComponent<Animator>();
	}


    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        count++;
        // messages must hold at least 12 sprites, since indices 0 to 4 and 9 to 11 are used.
        messages[0].IsVisible = false;

        TouchZone jumpZone = ctrl.GetZone(ZONE_JUMP);
        TouchZone crouchZone = ctrl.GetZone(ZONE_CROUCH);
        TouchZone camLeftZone = ctrl.GetZone(ZONE_CAM_LEFT);
        TouchZone camRightZone = ctrl.GetZone(ZONE_CAM_RIGHT);

        if (count == 1)
        {
            Time.timeScale = 1.0f;
            Adam.GetComponent<MouseLook>().enabled = true;
            messages[1].IsVisible = true;
            jumpZone.disableGui = false;
            messages[1].GetComponent<dfTweenFloat>().Play();
            // Stages one and two move the player to fixed spots in this scene and show or hide
            // Box1 and Box2 around the jump stage.
            Adam.transform.position = new Vector3(-118, 103, -22.68f);
            Adam.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 262.6f, 0.0f));
            Box1.SetActive(true);
            Box2.SetActive(true);
        }

        if (count == 2)
        {
            Time.timeScale = 1.0f;
            Adam.GetComponent<MouseLook>().enabled = true;
            messages[2].IsVisible = true;
            crouchZone.disableGui = false;
            messages[2].GetComponent<dfTweenFloat>().Play();
            Box1.SetActive(false);
            Box2.SetActive(false);
            Adam.transform.position = new Vector3(-138, 100, 22.19f);
            Adam.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 157.48f, 0.0f));
        }

        if (count == 3)
        {
            Time.timeScale = 1.0f;
            camRightZone.disableGui = false;
            Adam.GetComponent<MouseLook>().enabled = true;
            messages[3].IsVisible = true;
            messages[3].GetComponent<dfTweenFloat>().Play();
        }

        if (count == 4)
        {
            Time.timeScale = 1.0f;
            camLeftZone.disableGui = false;
            Adam.GetComponent<MouseLook>().enabled = true;
            messages[4].IsVisible = true;
            messages[4].GetComponent<dfTweenFloat>().Play();
        }

        //---------------------enemies--------------------------//

        if (count == 5)
        {
            Time.timeScale = 1.0f;
            Box3.SetActive(true);
            Adam.GetComponent<MouseLook>().enabled = true;
            messages[9].IsVisible = true;
            messages[9].GetComponent<dfTweenFloat>().Play();
            timerDisplay = true;
            timer = 6.0f;
        }
        //----------------------------cover methods

        if (count == 6)
        {
            Time.timeScale = 1.0f;
            Box3.SetActive(false);
            vinct.SetActive(true);
            Adam.transform.position = new Vector3(-138, 100, 22.19f);
            Adam.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 157.48f, 0.0f));
            anim.SetBool("TowardsCover", false);
            anim.SetBool("TakeCover", false);
            Adam.GetComponent<MouseLook>().enabled = true;
            messages[10].IsVisible = true;
            messages[10].GetComponent<dfTweenFloat>().Play();
            timerDisplay = true;
            timer = 5.0f;
        }

        // This check runs on every click after the stage steps, so once TestAttack1.over is set,
        // the next click loads scene index 0.
        if (TestAttack1.over)
        {
            Application.LoadLevel(0);
        }

      
	}

	// Update is called once per frame
	void Update () 
    {
        if (timerDisplay)
        {
            timer -= Time.deltaTime;
            
            // Only stages five and six start the timer. At stage six, after 5 seconds, message 10
            // is swapped for 11, count moves to 7 and the timer restarts at 3 seconds. Returning
            // early keeps timerDisplay set, so the stage-seven branch hides message 11 when that
            // second countdown ends.
            if (timer < 0.0f)
            {
                if (count == 5)
                    messages[9].IsVisible = false;

                if (count == 6)
                {
                    messages[10].IsVisible = false;
                    messages[11].IsVisible = true;
                    count = 7;
                    timer = 3.0f;
                    return;
                }

                if (count == 1)
                    messages[1].IsVisible = false;

                if (count == 7)
                {
                    messages[11].IsVisible = false;
                }
                timerDisplay = false; 

           }
           
        }
	
	}
}
