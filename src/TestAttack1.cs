/*
 * Drives a third-person player. Update turns forward input into a stealth-bar level, steers toward
 * cover, runs a close-range takedown and handles the crouch and pistol keys, while OnGUI shows an
 * attack or cover button when something is near. Detection fills vincnt, attackPoint and obstacle
 * from a sphere around detectPoint, and Update turns them into the distance and dist values that
 * OnGUI reads. Animation events call BackToIDLE, FireAdam, PutBack, DrawPistol and Picked to
 * finish each action. In the Tutorial scene, the unfreeze stage, one-shot counters and timer
 * sequence pauses and message panels.
 */
using RootMotion.FinalIK;
using UnityEngine;

public class TestAttack1 : MonoBehaviour {
   
    private CapsuleCollider col;
    private Animator anim;
	private static int attackState = Animator.StringToHash("Base Layer.Attack");
	private Animator enmy;
	
    /// <summary>
    /// Forward input after the pistol clamp; its sign and size choose the stealth-bar rule in
    /// Update.
    /// </summary>
    private float v;
    private float h;

	public Vector3 point_dif;



    public dfTextureSprite[] messages;
	public dfProgressBar stealthbar;
	public dfLabel lbl;

	public Rect AttackR;
	public GUIStyle Attack;
	public GUIStyle Cover;

	public bool attToggle;			//Attack OR Cover
	public bool coverToggle;

    /// <summary>
    /// Static flag raised when the timer expires at the last tutorial stage; Start clears it.
    /// </summary>
    public static bool over;

	public void OnGUI ()
	{
		float rx= Screen.width/native_width;
		float ry=Screen.height/native_height;
		GUI.matrix= Matrix4x4.TRS(new Vector3(0,0,0),Quaternion.identity,new Vector3(rx,ry,1));
		
		
		// After the animator reports death, aiming, movement, look and trigger components are
		// switched off, the Entity child is hidden and this component disables itself. Update and
		// OnGUI then stop from the next frame on, though the rest of this pass still runs.
		if(anim.GetBool("Dead"))
		{
			GetComponent<AimIK>().enabled = false;
			GetComponent<BotControlScript>().enabled = false;
			GetComponent<MouseLook>().enabled = false;
			GetComponent<AnimTriggers>().enabled = false;
			ikPoint.GetComponent<VerticalLook>().enabled = false;
			gameObject.transform.FindChild("Entity").gameObject.SetActive(false);
			this.enabled = false;
		}


		// distance starts at 9999 and is refreshed in Update only while vincnt is set, so the
		// button appears once a target is within 4 units. attacking then suppresses the cover
		// button below, since both use AttackR.
		if(distance<=4 && vincnt!=null)
		{
			attacking = true;

		  if(GUI.Button(AttackR,string.Empty,Attack))
		  {
				attToggle = !attToggle;

				// An attack while the pistol is out starts holstering and turns off aiming;
				// PutBack later clears the holster flag and hides the pistol.
				if (Pistol.activeInHierarchy)
				{
				anim.SetBool("holster",true);		
				GetComponent<BotControlScript>().turnOff();
				GetComponent<AimIK>().enabled = false;
				ikPoint.GetComponent<VerticalLook>().enabled = false;
				}

				// The first attack press in the tutorial resumes time, hides message 7 and starts
				// a 10 second timer whose expiry in Update shows message 0.
				if(Application.loadedLevelName == "Tutorial" &&  attack_counter == 0)
				{
				Time.timeScale = 1;
				messages[7].IsVisible = false;
				timerbool = true;
				timer = 10f;
				GetComponent<MouseLook>().enabled = true;
				attack_counter = 1;
				}
		  }
		  // unfreeze holds the tutorial stage: 0 until the player first moves, 1 after that, 2
		  // after the cover prompt, 3 after the attack prompt. Each prompt pauses time and turns
		  // off mouse look until its button is pressed.
		  if(Application.loadedLevelName == "Tutorial" && unfreeze == 2)
		   {
		   		Time.timeScale = 0f;
				GetComponent<MouseLook>().enabled = false;			
				messages[7].IsVisible = true;
				messages[7].GetComponent<dfTweenFloat>().Play();
				unfreeze = 3;	
		   }

		}
		else attacking = false;



		// The cover button reuses AttackR with the Cover style and only appears when no attack
		// target is in range.
		if(dist<=7 && obstacle!=null && !attacking)
		{
			if( Application.loadedLevelName == "Tutorial" && unfreeze == 1)
			{
				Time.timeScale = 0f;
				GetComponent<MouseLook>().enabled = false;	
				messages[6].IsVisible = true;	
				messages[6].GetComponent<dfTweenFloat>().Play();
				unfreeze = 2;
			}

			if(GUI.Button(AttackR,string.Empty,Cover))
			{				
				coverToggle=!coverToggle;

				if(Application.loadedLevelName == "Tutorial" && cover_counter == 0)
				{
				Time.timeScale = 1;
				messages[6].IsVisible = false;
				timerbool = true;
				timer = 8f;
				GetComponent<MouseLook>().enabled = true;
				cover_counter = 1;
				}
			}
		}

		// A 50x50 button in the scaled top-left corner reloads the current scene.
		if(GUI.Button(new Rect(10, 10,50,50),btnTex))
		{ 
		Application.LoadLevel(Application.loadedLevel);
		}
	}





    // Use this for initialization
    void Start() {
        over = false;
        timer = 8f;
        // The pistol starts hidden; DrawPistol shows it when the draw animation fires its event.
        Pistol.SetActive(false);
        crouch = false;
        sticky = false;
		
      coverToggle = false;
      attToggle = false;


        col = GetComponent<CapsuleCollider>();
        anim = GetComponent<Animator>();



		// The tutorial opens paused with mouse look off. Update still runs at time scale 0, so the
		// first forward move that lifts the stealth bar above 0.1 unpauses it.
		if (Application.loadedLevelName=="Tutorial")
		{
			  Time.timeScale = 0f;
			  GetComponent<MouseLook>().enabled = false;
		}
    }

	// Update is called once per frame
	private float native_width=1280;
	private float native_height=800;
	void Update ()
	{
		// Time.deltaTime is scaled, so this countdown halts while a tutorial pause holds time at
		// 0.
		if(timerbool)
		{
		timer -= Time.deltaTime;
		if(timer<0)
		{ 

		    // On expiry the game pauses on message 0 and, at stage 3, reports that the tutorial is
		    // complete; the timer is then reset to 8 and stopped.
		    Time.timeScale = 0f;
			GetComponent<MouseLook>().enabled = false;	
			messages[0].IsVisible = true;	
			messages[0].GetComponent<dfTweenFloat>().Play();
			
	        if(unfreeze==3)
			{
			   lbl.Text = "You Have Successfully Completed\n the tutorial.";
               over = true;
			   
			}

			timer = 8f;
			timerbool = false;
		}
		}
		//walk slowly with pistol out


		if(anim.GetBool("Pistol"))
			{
				// With the pistol drawn, forward input is limited to ±0.2, so the player walks
				// slowly.
				v = Mathf.Clamp(CFInput.GetAxis("Vertical"),-0.2f,0.2f);
			}

		else
			{
				v = CFInput.GetAxis("Vertical");
			}
		
		h = CFInput.GetAxis("Horizontal");
		
		anim.SetFloat("turn",h);


		if (Application.loadedLevelName=="Tutorial") 
		{
			if(stealthbar.Value > 0.1f && unfreeze == 0 && start == 0)
			{
				Time.timeScale = 1f;
				GetComponent<MouseLook>().enabled = true;
				unfreeze = 1;
				timerbool = true;
				messages[1].IsVisible = false;
				start = 1;
			}


		}	





	////-------------------------------  Console Control ---------------------------------///
		if(v > 0 && v <= 0.5f)
		{
			// These stealth steps are per frame, not per second, so their rate depends on frame
			// rate and they also apply while time is paused. Slow forward input adds 0.01 only
			// while the bar is at or below 0.49, topping out near 0.5.
			if(stealthbar.Value <= 0.49f)
			{
				stealthbar.Value +=0.01f;
			} 
		}
		
		// Running adds 0.08 unless crouched, plus 0.01 below 0.39. For example, uncrouched from
		// 0.3 the bar reaches 0.38, then 0.39 in the same frame.
		if(v > 0.5f)
		{
			if(!crouch)
				{
				stealthbar.Value +=0.08f;
				}
			
			if(stealthbar.Value <0.39f)
			{
				stealthbar.Value +=0.01f;
			} 
		}  


		// Only an input of exactly 0 drains the bar, by 0.05 per frame.
		if(v == 0)
		{
			stealthbar.Value -=0.05f;
		}
	

		// Backward input follows the running rule, with the extra 0.01 below 0.29.
		if(v < 0 && v >= -1f)
		{
			if(!crouch)
				{
				stealthbar.Value +=0.08f;
				}
			if(stealthbar.Value < 0.29f)
			{
				stealthbar.Value +=0.01f;
			} 
		}
	////-------------------------------  Console Control ---------------------------------///

///--------------------------------- COVER -----------------------------------------///
		if(coverToggle && anim.GetBool("TowardsCover") && anim.GetBool("TakeCover"))
		{
		// With cover requested and both cover flags set, the player turns its back to the
		// obstacle. Until contact sets sticky, it creeps toward the obstacle at half a unit per
		// second.
		transform.rotation = Quaternion.LookRotation(transform.position - obstacle.transform.position);
		if(!sticky)
			transform.position = Vector3.MoveTowards(transform.position,obstacle.transform.position,Time.deltaTime / 2.0f);
		}
///--------------------------------- COVER -----------------------------------------///




		if(!coverToggle)
		Detection(detectPoint.position);




		// Detection runs only out of cover, so vincnt and obstacle keep their last values while
		// cover is held. The distances are recomputed from them here.
		if(vincnt!=null)
		{
			distance = Vector3.Distance(vincnt.transform.position, transform.position);
			enmy = vincnt.GetComponent<Animator>();
		}


		if(obstacle!=null)
		{
			dist = Vector3.Distance(obstacle.transform.position, transform.position);
			// Beyond 7 units the cover request is cancelled. Inside that range, a request sets
			// TowardsCover and faces the obstacle until OnCollisionEnter sets TakeCover.
			if(dist<=7)
			{

				if(coverToggle)
				{
				print("Taking cover");			
				anim.SetBool("TowardsCover",true);	

				//rotate if the cover button is pressed again
			    if(anim.GetBool("TowardsCover") && !anim.GetBool("TakeCover"))
			    transform.rotation = Quaternion.LookRotation((obstacle.transform.position -transform.position).normalized);  		
				}
			
				else
				{
				anim.SetBool("TakeCover",false);
				anim.SetBool("TowardsCover",false);
				}
			}	
			else coverToggle = false;
		}

		////-------------------------FOR COVER-----------------------------////
		if(!coverToggle)
		{
		// Clears both cover flags on every frame the request is off, including after
		// OnCollisionEnter set TakeCover without one.
		anim.SetBool("TakeCover",false);
		anim.SetBool("TowardsCover",false);
		}


		

///----------------------------------- SEMI ENEMY - FINAL ------------------------------------------///
	  if(distance <= 4 && vincnt!=null && attToggle)
	  {
	    
		//The character at specified positions
	    anim.SetFloat("Distance",distance);


        // The pistol pose is dropped for the takedown; BackToIDLE restores it if drawPistol was
        // set.
        anim.SetBool("Pistol",false);


// count makes this setup run once per takedown. The integer Random.Range excludes 6, so one of
// five variants is chosen, and the approach point is captured. BackToIDLE resets count and rand.
if (count==0)
{
	rand = Random.Range(1, 6);
	point = attackPoint;
	count ++;
}


			if(point != null)
		  {
			point_dif = point.transform.position - transform.position;

		  // Moves toward the attack point at 2 units per second; point_dif was taken before this
		  // move, so it lags by one frame.
		  transform.position = Vector3.MoveTowards(transform.position,point.transform.position, 2.0f*Time.deltaTime);
		  }


        // The five variant blocks differ only in rand. Each faces the target and plays the attack.
        // Once the x and z offsets round to 0 (within about half a unit), the variant number goes
        // to both animators, and the target loses its rigidbody and collider. rand then becomes 6,
        // so no block runs again until BackToIDLE.
        if(rand == 1)
        {
           transform.LookAt(vincnt.transform.position);
           anim.SetBool("Attack",true);
		  

			if( Mathf.RoundToInt(point_dif.z)==0  &&  Mathf.RoundToInt(point_dif.x)==0)
			{
		      transform.LookAt(vincnt.transform.position);
		      anim.SetFloat("Animation",rand);	
		      enmy.SetFloat("Animation",rand);	
	          Destroy(enmy.GetComponent<Rigidbody>());
	          enmy.GetComponent<CapsuleCollider>().enabled = false;
			  
		      anim.SetBool("Attack",false);

		      rand = 6;
		    }
		    
        }


        if(rand == 2)
        {
         transform.LookAt(vincnt.transform.position);
          anim.SetBool("Attack",true);
		  
		  
			if( Mathf.RoundToInt(point_dif.z)==0  &&  Mathf.RoundToInt(point_dif.x)==0)
			{
		     transform.LookAt(vincnt.transform.position);
		     anim.SetFloat("Animation",rand);
		     enmy.SetFloat("Animation",rand);		    
	         Destroy(enmy.GetComponent<Rigidbody>());
	         enmy.GetComponent<CapsuleCollider>().enabled = false;
			  
		     anim.SetBool("Attack",false);
		     rand = 6;
		    }
		    
        }


        if(rand == 3)
        {
         transform.LookAt(vincnt.transform.position);
           anim.SetBool("Attack",true);
		  
			  
			if( Mathf.RoundToInt(point_dif.z)==0  &&  Mathf.RoundToInt(point_dif.x)==0)
			{
		    transform.LookAt(vincnt.transform.position);
		    anim.SetFloat("Animation",rand);
		    enmy.SetFloat("Animation",rand);		  
	        Destroy(enmy.GetComponent<Rigidbody>());
	        enmy.GetComponent<CapsuleCollider>().enabled = false;
			  
		    anim.SetBool("Attack",false);
		    rand = 6;
		    }
		    
        }

        if(rand == 4)
        {
         transform.LookAt(vincnt.transform.position);
           anim.SetBool("Attack",true);
		  
		  
			if( Mathf.RoundToInt(point_dif.z)==0  &&  Mathf.RoundToInt(point_dif.x)==0)
			{
		    transform.LookAt(vincnt.transform.position);
		    anim.SetFloat("Animation",rand);
		    enmy.SetFloat("Animation",rand);		    
	        Destroy(enmy.GetComponent<Rigidbody>());
	        enmy.GetComponent<CapsuleCollider>().enabled = false;
			  
		    anim.SetBool("Attack",false);
		    rand = 6;
		    }
		    
        }

        if(rand == 5)
        {
         transform.LookAt(vincnt.transform.position);
           anim.SetBool("Attack",true);
		  
		  
			if( Mathf.RoundToInt(point_dif.z)==0  &&  Mathf.RoundToInt(point_dif.x)==0)
			{
		    transform.LookAt(vincnt.transform.position);
		    anim.SetFloat("Animation",rand);
		     enmy.SetFloat("Animation",rand);		   
	        Destroy(enmy.GetComponent<Rigidbody>());
	        enmy.GetComponent<CapsuleCollider>().enabled = false;
			  
		    anim.SetBool("Attack",false);
		    rand = 6;
		    }
		    
        }
     }
///----------------------------------- SEMI ENEMY - FINAL ------------------------------------------///





		//Crouch
    col.height = anim.GetFloat("ColliderHeight");

   // The collider height follows the animator's ColliderHeight value each frame. C flips both the
   // local flag and the animator flag, and in the tutorial the first press resumes play with a 5
   // second timer.
   if (CFInput.GetKeyDown(KeyCode.C))
    {
		crouch = !crouch;
        anim.SetBool("Crouch", !anim.GetBool("Crouch"));


			if(Application.loadedLevelName == "Tutorial" && crouch_counter == 0)
			{
				Time.timeScale = 1;
				messages[3].IsVisible = false;
				GetComponent<MouseLook>().enabled = true;
				timerbool = true;
				timer = 5f;
				crouch_counter = 1;
			}
    }



		//GUN Draw
   if (CFInput.GetKeyDown(KeyCode.F) && !attToggle)
   {
      // F is ignored while a takedown is requested. drawPistol records the choice so BackToIDLE
      // can re-arm the pistol after a takedown. Holstering sets the holster flag, which PutBack
      // clears.
      anim.SetBool("Pistol",!anim.GetBool("Pistol"));


			if(anim.GetBool("Pistol"))
			{
							if(Application.loadedLevelName == "Tutorial" && holster == 0)
						   {
								Time.timeScale = 1;
								messages[4].IsVisible = false;
								GetComponent<MouseLook>().enabled = true;
								timerbool = true;
								timer = 5f;
								holster = 1;
						   }


				drawPistol = true;
				GetComponent<BotControlScript>().turnOn();
				GetComponent<AimIK>().enabled = true;
				ikPoint.GetComponent<VerticalLook>().enabled = true;
			}
			else
			{
			drawPistol = false;
			GetComponent<BotControlScript>().turnOff();
			GetComponent<AimIK>().enabled = false;
	        anim.SetBool("holster",true);
			ikPoint.GetComponent<VerticalLook>().enabled = false;
			}		 

   }    

	}





	/// <summary>
	/// Event value 1 ends a takedown: it destroys the target, clears the target, point, variant and
	/// guard fields and both toggles, and re-enables aiming if drawPistol is set. Value 2 ends a
	/// crouch. Any other value does nothing.
	/// </summary>
	public void BackToIDLE(float f)
	{
		//this function is called from the animator 
		if(f==1)
		{
		anim.SetFloat("Animation",-1);	

		Destroy(vincnt);
		vincnt = null;attackPoint=null;rand=0;count =0;
		
		attToggle=false;
		coverToggle=false;
		if(drawPistol)
		{
		anim.SetBool("Pistol",true);  
		GetComponent<BotControlScript>().turnOn();
		GetComponent<AimIK>().enabled = true;
		ikPoint.GetComponent<VerticalLook>().enabled = true;
		}
		}
		if(f==2)
		{
			anim.SetBool("Crouch",false);	
			crouch = false;
		}
		
	}





     /// <summary>
     /// At event value 1, plays the shot clip and spawns the muzzle effect at pointAdam's position
     /// and rotation.
     /// </summary>
     public void FireAdam(float foo)
    { 
      //this function is called in the animator
    	if (foo == 1.0f)
		{
			audio.PlayOneShot(PistolFire);
		   Instantiate (Muzzle, pointAdam.transform.position, pointAdam.transform.rotation);
		   foo = 0;
		}	

    }




    /// <summary>
    /// Finishes holstering: plays the clip, clears the holster flag set when holstering began, and
    /// hides the pistol.
    /// </summary>
    public void PutBack(float f)
    { 
      //this function is called in the animator
    	if (f == 1.0f)
		{
			audio.PlayOneShot(inHolster);
			anim.SetBool("holster",false);
			Pistol.SetActive(false);
			f=0;
		}	

    }


    /// <summary>
    /// Makes the pistol visible at the draw animation's event, with its clip.
    /// </summary>
    public void DrawPistol(float f)
    { 
      //this function is called in the animator
    	if (f == 1.0f)
		{
			audio.PlayOneShot(outHolster);
			Pistol.SetActive(true);
			f=0;
		}	

    }

    /// <summary>
    /// Ends a pickup started in OnTriggerEnter. It removes Pointer and objectToPick and leaves the
    /// player crouched in both the flag and the animator.
    /// </summary>
    public void Picked(float f)
    { 
      //this function is called in the animator
    	if (f == 1.0f)
		{
			anim.SetBool("pickup",false);
	        Destroy (Pointer);
	        anim.SetBool("Crouch",true);
	        crouch = true;
	        Destroy (objectToPick);

		}	
    }





	/// <summary>
	/// Here col means the entered trigger, not the CapsuleCollider field. A Key starts the pickup
	/// animation and is destroyed at once. A TutorialBox pauses the game on message 0.
	/// </summary>
	private void OnTriggerEnter(Collider col)
		{
		   if (col.collider.tag == "Key")
			   {
			    anim.SetBool("pickup",true);
			    Destroy (col.gameObject);
			    anim.SetBool("Crouch",false);
			   }
		   if (col.collider.tag == "TutorialBox")
		   {

		   		Time.timeScale = 0f;
				GetComponent<MouseLook>().enabled = false;	
				messages[0].IsVisible = true;	
				messages[0].GetComponent<dfTweenFloat>().Play();

			   
		   }
		}



    /// <summary>
    /// Scans a 1.5-unit sphere. With several matches, the last Vincent and the last Obstacle in the
    /// array win, and the old values stay when nothing matches. Every Vincent-tagged object is
    /// expected to have an AttackPoint child.
    /// </summary>
    void Detection(Vector3 position)
    {
      Collider[] hitColliders = Physics.OverlapSphere(position, 1.5f);
      for (int i = 0; i < hitColliders.Length; i++)
      {

        if (hitColliders[i].tag == "Vincent") 
        {
         vincnt = hitColliders[i].gameObject ;   
      attackPoint = hitColliders[i].gameObject.transform.FindChild("AttackPoint").gameObject;
        }  

         if (hitColliders[i].tag == "Obstacle")
         {
          obstacle = hitColliders[i].gameObject ;   
         }
      }
    }



	public GameObject vincnt;
	public GameObject obstacle;
	public GameObject attackPoint;

	private int rand;
	private int count;

	private bool move;
	private bool wapis;
	private GameObject point;
	
	/// <summary>
	/// 9999 keeps both range checks false until a target or obstacle has been measured.
	/// </summary>
	public float dist = 9999;
	public float distance = 9999;


    public Transform detectPoint;

       float counter;

      void OnDrawGizmosSelected()
      {
        Gizmos.color = Color.red;
        // Uses the same 1.5 radius as Detection, so the editor shows the scan volume.
        Gizmos.DrawWireSphere(detectPoint.position, 1.5f);


      }





	AnimatorStateInfo animationState;

     /// <summary>
     /// Touching an obstacle with cover requested sets sticky, which stops the creep in Update, and
     /// sets both flags. Without a request only TakeCover is set, and Update clears it again.
     /// </summary>
     void OnCollisionEnter(Collision col)
         {
			   if(col.collider.tag == "Obstacle")
			   {			   		

					if(coverToggle)
					{
					sticky = true;				
					anim.SetBool("TakeCover",true);
					anim.SetBool("TowardsCover",true);
					}
					if(!coverToggle)
					{				
					anim.SetBool("TakeCover",true);  
					}	
			   }
  			
        }




        void OnCollisionExit(Collision col)
	    {
	    	// Leaving the obstacle while cover is requested lets the creep toward it resume.
	    	if(col.collider.tag == "Obstacle" && coverToggle)
            sticky = false;		   
	    }


     void FixedUpdate()  
     {   
     animationState=anim.GetCurrentAnimatorStateInfo(0);  
     } 




      public GameObject ikPoint;
      private bool crouch;




      public AudioSource audio;
    public AudioClip PistolFire;
    public AudioClip inHolster;

    public AudioClip outHolster;
    public GameObject pointAdam;
     public GameObject Muzzle;

     public Texture btnTex;




	public bool sticky;

	 public bool timerbool;
     public float timer;

     /// <summary>
     /// The one-shot counters make each tutorial prompt's resume code run only once.
     /// </summary>
     private int unfreeze = 0;
     private int crouch_counter = 0;
     private int start = 0;
     private int holster = 0;

     private int attack_counter = 0;
     private int cover_counter = 0;

     private bool attacking = false;

    public GameObject objectToPick;
    public GameObject Pointer; 
    public GameObject Pistol; 
	public bool drawPistol;

}
