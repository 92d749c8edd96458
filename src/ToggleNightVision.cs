/*
 * Each E press toggles the GlowEffect on this object. In the Tutorial scene the first press also
 * resumes time, hides the night prompt, restores mouse look and starts a 5-second timer. When that
 * timer runs out, time is frozen, look is disabled and the weldone sprite is tweened in. Because
 * count moves from 0 to 1 to 2, this sequence runs only once.
 */
using UnityEngine;

public class ToggleNightVision : MonoBehaviour {

    public dfTextureSprite weldone;
    public dfTextureSprite night;
    public bool timerbool;
    public float timer;
    public GameObject Adam;
    int count =0;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (timerbool)
        {
            timer -= Time.deltaTime;
            if (timer < 0.0f)
            {
                Time.timeScale = 0.0f;
                Adam.GetComponent<MouseLook>().enabled = false;
                weldone.IsVisible = true;
                weldone.GetComponent<dfTweenFloat>().Play();
                timerbool = false;
                count = 2;
            }
        }

        if (CFInput.GetKeyDown(KeyCode.E))
        {
            GetComponent<GlowEffect>().enabled = !GetComponent<GlowEffect>().enabled;
            if (Application.loadedLevelName == "Tutorial" && count == 0)
            {
                Time.timeScale = 1.0f;
                night.IsVisible = false;
                Adam.GetComponent<MouseLook>().enabled = true;
                timerbool = true;
                timer = 5.0f;
                count = 1;
            }


        }


	}
}
