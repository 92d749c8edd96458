/*
 * Drives a third-person player character. Each frame, movement input feeds an Animator and a
 * stealth bar, and a sphere overlap finds a nearby "Vincent"-tagged enemy and "Obstacle"-tagged
 * cover. On-screen buttons toggle takedown mode and cover mode. Trigger and collision callbacks
 * handle picking up the key, walking through a door (which unlocks the next level in PlayerPrefs)
 * and sticking to cover. OnGUI and Update share vincnt, obstacle, distance, dist and the toggle
 * flags: Update measures distances, OnGUI shows buttons from them, and Update acts on what the
 * buttons set. The public float methods act only when their argument equals 1.
 */
using UnityEngine;
using System.Collections;
using System;

public class TestAttack : MonoBehaviour {

	
	public dfLabel keyLabel;
	public dfLabel bulletlbl;
	public string key;
	public char[] key_char;
	public bool checkMessage;
	public float messageTimer;
	public dfTextureSprite[] panel;
	public dfButton pause;
	public dfLabel lvl_lbl;
	public dfProgressBar stealthbar;
	public GUIStyle Attack, Cover;
	public Rect AttackR;
	
	
	CapsuleCollider col;
	Animator anim;
	Animator enmy;
	float v;
	float h;
	public Vector3 point_dif;
	/// <summary>
	/// Static, so it is shared by every instance. Start sets it per level, the key pickup sets it,
	/// and it gates the F key.
	/// </summary>
	public static bool isPistol;
	
	private float counter;
	public GameObject vincnt;
	public GameObject obstacle;
	public GameObject attackPoint;
	int rand;
	int count;
	bool move;
	bool wapis;
	GameObject point;
	/// <summary>
	/// Reference resolution for the GUI, so AttackR is given in 1280x800 coordinates.
	/// </summary>
	float native_width = 1280;
	float native_height = 800;
	AnimatorStateInfo animationState;
	public Texture btnTex;
	public bool sticky;
	public GameObject CF;
	public GameObject objectToPick;
	public GameObject Pointer;
	public GameObject doorPortal;
	public GameObject doorPoint;
	public GameObject Door;
	public GameObject cam;
	float panelTimer;
	bool togglePanel;
	
	public GameObject Pistol;
	public bool drawPistol;
	int toggle;
	public GameObject ikPoint;
	bool crouch;
	
	
	public bool attToggle;
	public bool coverToggle;
	
	public AudioSource audio;
	public AudioClip PistolFire;
	public AudioClip inHolster;
	public AudioClip outHolster;
	public GameObject pointAdam;
	public GameObject Muzzle;
	public bool attacking;
	
	public Transform detectPoint;
	
	/// <summary>
	/// Both start far out of range, so the attack and cover buttons stay hidden until Update
	/// measures a real distance.
	/// </summary>
	public float dist = 9999f;
	public float distance = 9999f;

	
	/// <summary>
	/// Level01 starts without the pistol and Level02/Level03 with it; any other level keeps the
	/// previous static value.
	/// </summary>
	void Start(){
		attacking = false;
		messageTimer = 6;
		panelTimer = 3;
		Pistol.SetActive(false);
		crouch = false;
		sticky = false;
		coverToggle = false;
		attToggle = false;
		col = GetComponent <CapsuleCollider>();
		anim = GetComponent <Animator>();
		if(Application.loadedLevelName == "Level01") isPistol = false;
		if(Application.loadedLevelName == "Level02") isPistol = true;
		if(Application.loadedLevelName == "Level03") isPistol = true;
		
	}
	
	/// <summary>
	/// Types the message one character at a time: after 0.5 s, one character every 0.05 s. The
	/// 47-character key message takes about 0.5 + 47 × 0.05 = 2.85 s, inside the 6 s messageTimer.
	/// </summary>
	IEnumerator Wait()
	{
		yield return new WaitForSeconds (0.5f);
		
		for(int i = 0 ; i < key_char.Length ; i++)
		{
			yield return new WaitForSeconds(0.05f);
		keyLabel.Text += key_char[i];
		}
	}
	
	/// <summary>
	/// For the key, the label is cleared before the coroutine starts, so the new text replaces the
	/// old. For the door, the character turns toward doorPoint's x only, keeping its own y and z.
	/// The trigger is destroyed so it fires once, camera following stops, and the next level is
	/// unlocked.
	/// </summary>
	void OnTriggerEnter( Collider col ){
		if( col.collider.tag == "Key"){
			anim.SetBool("pickup",true);
			anim.SetBool("Crouch",false);
			isPistol = true;
			Destroy(col.gameObject);
			key_char = null;
			keyLabel.Text = string.Empty;
			key = "Keys and Pistol Acquired, Escape the facility !";
			key_char = key.ToCharArray();
			
			StartCoroutine(Wait());
			checkMessage = true;
		}
		
		if(col.collider.tag == "Door"){
			togglePanel = true;
			transform.LookAt(new Vector3(doorPoint.transform.position.x, transform.position.y , transform.position.z));
			anim.SetBool("walkDoor",true);
			if(Application.loadedLevelName == "Level01")
				Door.animation.Play();
			cam.GetComponent<ThirdPersonCamera>().enabled = false;
			Destroy(col.gameObject);
			if (Application.loadedLevelName == "Level01") PlayerPrefs.SetInt("Unlocked2", 1);
			if (Application.loadedLevelName == "Level02") PlayerPrefs.SetInt("Unlocked3", 1);
			
		}
	}
	
	/// <summary>
	/// Radius 1.5 matches the editor gizmo. When several colliders match, the last in array order
	/// wins. Found objects are never cleared here, so Update keeps measuring against the last enemy
	/// or obstacle seen. Each Vincent-tagged object needs a child named "AttackPoint".
	/// </summary>
	void Detection(Vector3 position)	 {

		Collider[] hitColliders = Physics.OverlapSphere(position, 1.5f);

		for (int i = 0; i < hitColliders.Length;i++){
			if (hitColliders[i].tag == "Vincent") {
				vincnt = hitColliders[i].gameObject;
				attackPoint = hitColliders[i].gameObject.transform.FindChild("AttackPoint").gameObject;
			}
			if (hitColliders[i].tag == "Obstacle") {
				obstacle = hitColliders[i].gameObject;	
			}

		}
		
	}
	
	/// <summary>
	/// Draws the detection sphere in the editor at the same 1.5 radius that Detection uses.
	/// </summary>
	void OnDrawGizmosSelected() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(detectPoint.position, 1.5f);
	}
	
	/// <summary>
	/// In cover mode, sticky stops the MoveTowards pull in Update once contact is made. Outside
	/// cover mode only TakeCover is set, and Update clears it again while coverToggle is off.
	/// </summary>
	void OnCollisionEnter( Collision col ){
		if(col.collider.tag == "Obstacle"){
			if (coverToggle){
				sticky = true;
				anim.SetBool("TakeCover",true);
				anim.SetBool("TowardsCover",true);	
			}
			
			if(!coverToggle){
				anim.SetBool("TakeCover",true);
			}
			
		}
		
	}
	
	/// <summary>
	/// Losing contact while in cover lets Update pull the character back toward the obstacle.
	/// </summary>
	void OnCollisionExit( Collision col ){
		if(col.collider.tag == "Obstacle" && coverToggle){
			sticky = false;
		}
	}
	
	
	void FixedUpdate(){
		animationState = anim.GetCurrentAnimatorStateInfo(0);
	}
	
	static int attackState = Animator.StringToHash("Base Layer.Attack");
	
	
	/// <summary>
	/// Scales every GUI call from the native size; for example, 1920x1200 gives rx = ry = 1.5. On
	/// death the control components are disabled.
	/// </summary>
	public void OnGUI(){
	
		float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
		
		GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1 ));
		
		if(anim.GetBool("Dead")){
			GetComponent<RootMotion.FinalIK.AimIK>().enabled = false;
			GetComponent<BotControlScript>().enabled = false;
			GetComponent<MouseLook>().enabled = false;
			GetComponent<AnimTriggers>().enabled = false;
			ikPoint.GetComponent<VerticalLook>().enabled = false;
			
			gameObject.transform.FindChild("Entity").gameObject.SetActive(false);
			// Update shows the death panel once panelTimer runs out; only then does this stop.
			if(panelTimer < 0) enabled = false;
		}
		
// -------------------------------------- Attack Button -------------------------- //
	
			if(distance <= 4f  && vincnt != null){
					attacking = true;
					if(GUI.Button(AttackR,string.Empty, Attack)){
							attToggle = !attToggle;
							if(Pistol.activeInHierarchy){
									anim.SetBool("holster",true);
									GetComponent<BotControlScript>().turnOff();
									GetComponent<RootMotion.FinalIK.AimIK>().enabled = false;
									ikPoint.GetComponent<VerticalLook>().enabled = false;
							
							}
				
					}
			}else{attacking = false;}
	
// -------------------------------------- End Attack Button -------------------------- //

// -------------------------------------- Cover Button -------------------------- //
	
	if(dist <= 7f && obstacle != null){
		// Cover is offered only at the same rounded height as the obstacle. For example, y 0.4
		// against 0.6 rounds to 0 and 1, so no button appears.
		if(Mathf.RoundToInt(transform.position.y) == Mathf.RoundToInt(obstacle.transform.position.y) && !attacking){
			if(GUI.Button(AttackR,string.Empty, Cover)){
			coverToggle = !coverToggle;
			}
		}
	}
	
// -------------------------------------- End Cover Button -------------------------- //
        	
	}
	
	
	void Update (){
		
		// Hides the pickup message 6 s after the key is taken.
		if(checkMessage){
			messageTimer -=Time.deltaTime;
			if(messageTimer < 0){
				keyLabel.IsVisible = false;
				checkMessage = false;
			}
		}
		// After the door countdown, shows the first panel. toggle makes its tween play only once.
		if(togglePanel){
			panelTimer -= Time.deltaTime;
			if(panelTimer < 0){
				pause.IsVisible = false;
				panel[0].IsVisible = true;
				if(toggle == 0){
					panel[0].GetComponent< dfTweenFloat >().Play();
					toggle++;
				}
				CF.SetActive(false);
				togglePanel = false;
			}
			
		}
		
		// Shares panelTimer with the door countdown, so death shows the third panel after about 3
		// s.
		if(anim.GetBool("Dead")){
			panelTimer -= Time.deltaTime;
			if (panelTimer < 0){
				panel[2].IsVisible = true;
				panel[2].GetComponent< dfTweenFloat >().Play();
				CF.SetActive(false);
				togglePanel = false;
			}
			
			
		}
		
			// While the pistol is drawn, vertical input is clamped to ±0.2, so the v > 0.5 stealth
			// branch never runs while aiming.
			if(anim.GetBool("Pistol")){
				v = Mathf.Clamp (CFInput.GetAxis("Vertical"), -0.2f, 0.2f) ;
			}else{
				v = CFInput.GetAxis("Vertical");
			}
			h = CFInput.GetAxis("Horizontal");
			
			
			
			anim.SetFloat("turn",h);
			
			// Stealth changes per frame. Slow forward movement creeps it up to about 0.49, and
			// standing still drains 0.05. Running upright from 0.30 gives 0.30 + 0.08 = 0.38, then
			// +0.01 because 0.38 < 0.39, ending at 0.39. Crouched running adds only the 0.01 step
			// below 0.39.
			if(v>0 && v <= 0.5f && stealthbar.Value <= 0.49f) stealthbar.Value += 0.01f;
			
			if(v > 0.5){
				if(!crouch){
					stealthbar.Value += 0.08f;
				}
				if(stealthbar.Value < 0.39f) stealthbar.Value += 0.01f;
			}
			if (v == 0)  stealthbar.Value -= 0.05f;
			
			// Moving backward rises more slowly: the upright 0.08 step stops at 0.39 and the 0.01
			// step stops at 0.29.
			if(v < 0 && v >= -1){
				if(!crouch && stealthbar.Value < 0.39f) stealthbar.Value += 0.08f;
				if(stealthbar.Value < 0.29f) stealthbar.Value += 0.01f;

				
				
			}
			
			
			// Once moving into cover, the character faces away from the obstacle and slides toward
			// it at 0.5 units per second until contact sets sticky.
			if(coverToggle && anim.GetBool("TowardsCover") && anim.GetBool("TakeCover")){
			transform.rotation = Quaternion.LookRotation(transform.position - obstacle.transform.position);
			if(!sticky){
				transform.position = Vector3.MoveTowards(transform.position, obstacle.transform.position, Time.deltaTime / 2);
				}
		}
			
			
			// Targets are not re-detected while in cover, so the current obstacle stays fixed.
			if(!coverToggle){
				 Detection(detectPoint.position);
			}
			if(vincnt != null){
				distance = Vector3.Distance(vincnt.transform.position, transform.position);
				enmy = vincnt.GetComponent<Animator>();
			}
			
			if(obstacle != null){
				dist = Vector3.Distance(obstacle.transform.position, transform.position);
				// Leaving the 7-unit radius cancels cover mode.
				if(dist <= 7f){
					if(coverToggle){
						print ("Taking cover");
						anim.SetBool("TowardsCover", true);
						// Before contact, the character faces the obstacle. After TakeCover, the
						// code above turns it to face away.
						if(anim.GetBool("TowardsCover") && !anim.GetBool("TakeCover"))
							transform.rotation = Quaternion.LookRotation((obstacle.transform.position - transform.position).normalized);
						
					}else{
						anim.SetBool("TakeCover",false);
						anim.SetBool("TowardsCover",false);
					}
					
					
					
				}else{
					coverToggle = false;
					
				}
			}
			
			if(coverToggle == false){
				anim.SetBool("TakeCover",false);
				anim.SetBool("TowardsCover",false);
				
			}
			
			
			// Spotted the enemy
			if(distance <= 4f && vincnt != null && attToggle){
				 
				anim.SetFloat("Distance", distance);
				anim.SetBool("Pistol",false);
			// Randomize
				if(count == 0){
					rand = UnityEngine.Random.Range(1,6);
					point = attackPoint;
					
					count ++;
				}
				
					
					if(point != null){
						point_dif = point.transform.position - transform.position;
						transform.position = Vector3.MoveTowards(transform.position, point.transform.position, Time.deltaTime * 2);
					}
			// Attack one
				if(rand == 1){
					transform.LookAt(vincnt.transform.position);
					anim.SetBool("Attack",true);
					
					
					if(Mathf.RoundToInt(point_dif.z) == 0 && Mathf.RoundToInt(point_dif.x) == 0){
						transform.LookAt(vincnt.transform.position);
						anim.SetFloat("Animation", rand);
						enmy.SetFloat("Animation", rand);
						Destroy(enmy.GetComponent<Rigidbody>());	
						enmy.GetComponent<CapsuleCollider>().enabled = false;
						anim.SetBool("Attack",false);
						rand = 6;
					}
				}
			// Attack two
				if(rand == 2){
					transform.LookAt(vincnt.transform.position);
					anim.SetBool("Attack",true);
					
					
					if(Mathf.RoundToInt(point_dif.z) == 0 && Mathf.RoundToInt(point_dif.x) == 0){
						transform.LookAt(vincnt.transform.position);
						anim.SetFloat("Animation", rand);
						enmy.SetFloat("Animation", rand);
						Destroy(enmy.GetComponent<Rigidbody>());	
						enmy.GetComponent<CapsuleCollider>().enabled = false;
						anim.SetBool("Attack",false);
						rand = 6;
						
					}
				}
			// Attack three
				if(rand == 3){
					transform.LookAt(vincnt.transform.position);
					anim.SetBool("Attack",true);
					
					
					if(Mathf.RoundToInt(point_dif.z) == 0 && Mathf.RoundToInt(point_dif.x) == 0){
						transform.LookAt(vincnt.transform.position);
						anim.SetFloat("Animation", rand);
						enmy.SetFloat("Animation", rand);
						Destroy(enmy.GetComponent<Rigidbody>());	
						enmy.GetComponent<CapsuleCollider>().enabled = false;
						anim.SetBool("Attack",false);
						rand = 6;
						
					}
				}
			// Attack four
				if(rand == 4){
					transform.LookAt(vincnt.transform.position);
					anim.SetBool("Attack",true);
					
					
					if(Mathf.RoundToInt(point_dif.z) == 0 && Mathf.RoundToInt(point_dif.x) == 0){
						transform.LookAt(vincnt.transform.position);
						anim.SetFloat("Animation", rand);
						enmy.SetFloat("Animation", rand);
						Destroy(enmy.GetComponent<Rigidbody>());	
						enmy.GetComponent<CapsuleCollider>().enabled = false;
						anim.SetBool("Attack",false);
						rand = 6;
						
					}
				}
			// Attack five
				if(rand == 5){
					transform.LookAt(vincnt.transform.position);
					anim.SetBool("Attack",true);
					
					
					if(Mathf.RoundToInt(point_dif.z) == 0 && Mathf.RoundToInt(point_dif.x) == 0){
						transform.LookAt(vincnt.transform.position);
						anim.SetFloat("Animation", rand);
						enmy.SetFloat("Animation", rand);
						Destroy(enmy.GetComponent<Rigidbody>());	
						enmy.GetComponent<CapsuleCollider>().enabled = false;
						anim.SetBool("Attack",false);
						rand = 6;
						
					}
				}
				
				
			}
			
			// Collider height follows the animator's ColliderHeight parameter, for example while
			// crouched.
			col.height = anim.GetFloat("ColliderHeight");
		
	
		
	
	// Flips the field and the animator bool separately; other code sets each of them on its own.
	if(CFInput.GetKeyDown(KeyCode.C) ){
			crouch = !crouch;
			anim.SetBool("Crouch", !anim.GetBool("Crouch"));
		}
		
	// Only outside takedown mode and with the pistol owned. Drawing turns on aiming. Holstering
	// sets holster, and PutBack finishes the job.
	if(CFInput.GetKeyDown(KeyCode.F) && !attToggle && isPistol){
			anim.SetBool("Pistol",!anim.GetBool("Pistol"));
			if(anim.GetBool("Pistol")){
				drawPistol = true;
				
				GetComponent<BotControlScript>().turnOn();
				
				GetComponent<RootMotion.FinalIK.AimIK>().enabled = true;
				
				ikPoint.GetComponent<VerticalLook>().enabled = true;
				
			}
			if(!anim.GetBool("Pistol")){
				drawPistol = false;
				
				GetComponent<BotControlScript>().turnOff();
				
				
				GetComponent<RootMotion.FinalIK.AimIK>().enabled = false;
				anim.SetBool("holster",true);
				
			
		
				ikPoint.GetComponent<VerticalLook>().enabled = false;
			}
		}
	}
		
	
	
	
	
	/// <summary>
	/// f = 1 ends a takedown: it destroys the enemy and clears the references that show the attack
	/// button. It resets count so the next engagement picks a new variant, and restores the pistol
	/// if it was drawn. f = 2 stands the character up.
	/// </summary>
	public void BackToIDLE( float f){
		if(f ==1){
			anim.SetFloat("Animation",-1);
			Destroy(vincnt);
			vincnt = null;
			 attackPoint = null;
			  rand = 0;
			  count = 0;
			  attToggle = false;
			  coverToggle = false;
			
			if(drawPistol){
				anim.SetBool("Pistol",true);
				
				GetComponent<BotControlScript>().turnOn();
				
				
				GetComponent<RootMotion.FinalIK.AimIK>().enabled = true;
				
			
		
				ikPoint.GetComponent<VerticalLook>().enabled = true;
				
			}
		}
		if(f == 2){
			anim.SetBool("Crouch",false);
			crouch = false;	
		}
	}
	
	/// <summary>
	/// Plays the shot sound and spawns the muzzle effect at pointAdam's position and rotation.
	/// </summary>
	public void FireAdam( float foo){
			if(foo == 1){
				audio.PlayOneShot(PistolFire);
				Instantiate(Muzzle, pointAdam.transform.position, pointAdam.transform.rotation);
				foo = 0;
			}
			
	}
	
	/// <summary>
	/// Completes holstering: clears holster so the animation is not re-triggered, then hides the
	/// gun.
	/// </summary>
	public void PutBack(float f){
			if(f==1){
				audio.PlayOneShot(inHolster);
				anim.SetBool("holster",false);
				Pistol.SetActive(false);
				f = 0;
			}
	}
	
	/// <summary>
	/// Shows the gun with its sound.
	/// </summary>
	public void DrawPistol(float f){
			if(f==1){
				audio.PlayOneShot(outHolster);
				Pistol.SetActive(true);
				f = 0;
			}
	}
	
	
	/// <summary>
	/// Finishes the key pickup. It leaves the character crouched, reveals the door point and
	/// portal, removes the pointer and picked object, and shows the bullet label.
	/// </summary>
	public void Picked( float f){
		if(f == 1){
			anim.SetBool("Crouch",true);
			crouch = true;
			anim.SetBool("pickup",false);
			doorPoint.SetActive(true);
			doorPortal.SetActive(true);
			Destroy(Pointer);
			Destroy(objectToPick);
			bulletlbl.IsVisible = true;
		}
	}
	
}
