/*
 * Controls the player in stealth takedowns, cover, the pistol and level exits. Update reads input
 * to drive movement and the stealth bar, calls Detection to pick up a "Vincent" target and an
 * "Obstacle" near detectPoint, and, once attToggle is on within 4 units, walks to a random attack
 * point and starts a kill animation on both animators. OnGUI shows the attack or cover button and
 * flips attToggle or coverToggle, while collisions set the cover flags. The public float-argument
 * methods act only when passed 1; BackToIDLE ends a takedown and resets the state that Update's
 * takedown block relies on.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;

public class TestAttackNew : MonoBehaviour
{
	public dfLabel keyLabel;
	public dfLabel bulletlbl;
	public string key;
	/// <summary>
	/// Filled from key and typed into keyLabel one character at a time by Wait.
	/// </summary>
	public char[] key_char;
	
	public bool checkMessage;
	/// <summary>
	/// While checkMessage is set, Update counts this down from the 6 seconds given in Start and
	/// hides keyLabel once it drops below zero.
	/// </summary>
	public float messageTimer;
	
	public dfTextureSprite[] panel;
	
	public dfButton pause;
	public dfLabel lvl_lbl;
	public dfProgressBar stealthbar;
	
	public GUIStyle Attack;
	public GUIStyle Cover;
	/// <summary>
	/// Reference resolution for OnGUI's scaling; at 1920x1200 both scale factors are 1.5.
	/// </summary>
	float native_width = 1280;
	float native_height = 800;
	/// <summary>
	/// Shared by the attack and cover buttons; the cover button is drawn only while attacking is
	/// false, so only one shows at a time.
	/// </summary>
	public Rect AttackR;
	public bool attToggle;
	public bool coverToggle;
	/// <summary>
	/// Allows the F key to draw the pistol; set per level in Start and set true on key pickup.
	/// </summary>
	public static bool isPistol;
	static int attackState = Animator.StringToHash("Base Layer.Attack");
	
	private CapsuleCollider col;
	private Animator anim;
	private Animator enmy;
	float v;
	float h;
	/// <summary>
	/// Offset from the player to the chosen attack point; the player has arrived when its x and z
	/// both round to 0, about half a unit or less.
	/// </summary>
	public Vector3 point_dif;
	
	float counter;
	public GameObject vincnt;
	public GameObject obstacle;
	public GameObject attackPoint;
	public GameObject attackPoint2;
	public GameObject attackPoint3;
	/// <summary>
	/// Attack point choice, 1 to 3; set to 6 once the kill starts so no branch runs again, and
	/// reset to 0 by BackToIDLE.
	/// </summary>
	int rand;
	/// <summary>
	/// Nonzero once rand has been rolled, so the roll happens only once per takedown.
	/// </summary>
	int count;
	bool move;
	bool wapis;
	GameObject point;
	/// <summary>
	/// Distances to obstacle and vincnt; starting at 9999 keeps the 7- and 4-unit checks false
	/// until a target is found.
	/// </summary>
	public float dist = 9999f;
	public float distance = 9999f;
	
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
	/// <summary>
	/// Shared by the level-complete and death countdowns, both starting from 3 seconds.
	/// </summary>
	float panelTimer;
	bool togglePanel;
	
	public GameObject Pistol;
	public GameObject bloodPoint;
	public GameObject blood;
	public bool drawPistol;
	int toggle;
	public GameObject ikPoint;
	bool crouch;
	
	public AudioSource audio;
	public AudioClip PistolFire;
	public AudioClip inHolster;
	public AudioClip outHolster;
	public AudioClip churi;
	
	public GameObject pointAdam;
	public GameObject Muzzle;
	
	public bool attacking;
	
	/// <summary>
	/// Lets the player keep moving toward the attack point; cleared on arrival and restored by
	/// BackToIDLE.
	/// </summary>
	public bool MoveTowTog;
	
	/// <summary>
	/// Kills counted by BackToIDLE; the exit opens at 6 in "Level" and 8 in "Level2C".
	/// </summary>
	public int countEnemy;
	public Transform detectPoint;
	
	// Use this for initialization
	void Start ()
	{	countEnemy = 0;
		MoveTowTog = true;
		attacking = false;
		messageTimer = 6f;
		panelTimer = 3f;
		// Kept hidden until DrawPistol shows it.
		Pistol.SetActive(false);
		crouch = false;
		sticky = false;
		coverToggle = false;
		attToggle = false;
		col=GetComponent<CapsuleCollider>();
		anim = GetComponent<Animator>();
		// Only Level01 starts without the pistol; a level not listed here keeps the static value
		// from the previous scene.
		if(Application.loadedLevelName == "Level01")
		{
			
		isPistol = false;
		}
		if(Application.loadedLevelName == "Level02")
		{
			
		isPistol = true;
		}
		if(Application.loadedLevelName == "Level" || Application.loadedLevelName == "Level2C")
		{
			
		isPistol = true;
		}
		if(Application.loadedLevelName == "Level03")
		{
			
		isPistol = true;
		}
	}
	
	/// <summary>
	/// After half a second, appends one character every 0.05 s; the 47-character pickup message
	/// takes about 2.85 s, inside messageTimer's 6 s.
	/// </summary>
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.5f);
		for(int i = 0; i<key_char.Length;i++)
		{
			yield return new WaitForSeconds(0.05f);
			keyLabel.Text += key_char[i];
			
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		
		if(col.collider.tag == "Key")
		{
			anim.SetBool("pickup", true);
			anim.SetBool("Crouch", false);
			
			isPistol = true;
			Destroy(col.gameObject);
			// The label is emptied first because Wait appends to its current text.
			key_char = null;
			keyLabel.Text = string.Empty;
			key = "Keys and Pistol Acquired, Escape the facility !";
			key_char = key.ToCharArray();
			StartCoroutine(Wait());
			checkMessage = true;
		}
		if(col.collider.tag == "Door")
		{
			// Starts the panelTimer countdown in Update that ends the level.
			togglePanel = true;
			// Faces a point that takes only x from doorPoint and keeps this object's own y and z.
			transform.LookAt(new Vector3(doorPoint.transform.position.x, transform.position.y, transform.position.z));
			anim.SetBool("walkDoor", true);
			if(Application.loadedLevelName == "Level01")
			{
				Door.animation.Play();
			}
			
			cam.GetComponent<ThirdPersonCamera>().enabled = false;
			// Destroying the door trigger stops it from firing a second time.
			Destroy(col.gameObject);
			if(Application.loadedLevelName == "Level")
			{
				PlayerPrefs.SetInt("Unlocked2", 1);
			}
			if(Application.loadedLevelName == "Level02")
			{
				PlayerPrefs.SetInt("Unlocked3", 1);
			}
			if(Application.loadedLevelName == "Level03")
			{
			}
		}
		if(col.collider.tag == "")
		{
			
		}
	}
	
	/// <summary>
	/// Fields are overwritten for each match in order, so the last "Vincent" and "Obstacle" in hits
	/// win; with no match, the old values stay. A Vincent needs children named AttackPoint,
	/// AttackPoint2 and AttackPoint3, or the .gameObject access throws.
	/// </summary>
	void Detection(Vector3 position)
	{
		Collider[] hits = Physics.OverlapSphere(position, 1.5f);
		
		for(int i = 0;i<hits.Length;i++)
		{
			if(hits[i].tag == "Vincent")
			{
				vincnt = hits[i].gameObject;
				attackPoint = hits[i].gameObject.transform.FindChild("AttackPoint").gameObject;
				attackPoint2 = hits[i].gameObject.transform.FindChild("AttackPoint2").gameObject;
				attackPoint3 = hits[i].gameObject.transform.FindChild("AttackPoint3").gameObject;
			}
			if(hits[i].tag == "Obstacle")
			{
				obstacle = hits[i].gameObject;
			}
		}
	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		// Shows in the editor the same 1.5-unit radius that Detection uses.
		Gizmos.DrawWireSphere(detectPoint.position, 1.5f);
	}
	
	/// <summary>
	/// With cover on, sticky stops Update's creep toward the obstacle; with cover off, the
	/// TakeCover flag set here is cleared again by Update on the next frame.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
	if(col.collider.tag == "Obstacle" )
		{
			if(coverToggle)
			{
				sticky = true;
				anim.SetBool("TakeCover", true);
				anim.SetBool("TowardsCover", true);
			}
			if(!coverToggle)
			{
				anim.SetBool("TakeCover", true);
			}
		}
	}
	
	void OnCollisionExit(Collision col)
	{
		if(col.collider.tag == "Obstacle" )
		{
		if(coverToggle)
			{
				// Clearing sticky lets Update resume moving toward the obstacle.
				sticky = false;
			}
		}
		
	}
	
	void FixedUpdate ()
	{
		animationState = anim.GetCurrentAnimatorStateInfo(0);
	}
	
	public void OnGUI()
	{
	// Scales all GUI drawing from the 1280x800 layout, so AttackR stays in place at any
	// resolution.
	float rx = Screen.width  / native_width;
    float ry = Screen.height / native_height;

    GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3 (rx, ry, 1));
		
		if(anim.GetBool("Dead"))
		{
			// Setting enabled to false also stops this script's own Update and OnGUI, so it waits
			// until Update has run panelTimer out and made CF inactive.
			GetComponent<AimIK>().enabled = false;
			GetComponent<BotControlScript>().enabled = false;
			GetComponent<MouseLook>().enabled = false;
			GetComponent<AnimTriggers>().enabled = false;
			ikPoint.GetComponent<VerticalLook>().enabled = false;
			gameObject.transform.FindChild("Entity").gameObject.SetActive(false);
			if(panelTimer < 0) enabled = false;
		}
		
		// attacking is recomputed every GUI pass and hides the cover button while an attack is
		// offered.
		if(distance<=4f && vincnt != null)
		{
			attacking = true;
				if(GUI.Button(AttackR,"",Attack))
				{
					attToggle = !attToggle;
					// Pressing attack with the pistol out holsters it and stops aiming; drawPistol
					// stays true, so BackToIDLE draws the pistol again after the kill.
					if(Pistol.activeInHierarchy == true)
					{
						anim.SetBool("holster", true);
						GetComponent<BotControlScript>().turnOff();
						GetComponent<AimIK>().enabled = false;
						ikPoint.GetComponent<VerticalLook>().enabled = false;
					}
					
				}
		}
		else
		{
			attacking = false;
		}
		
		if(dist <=7f && obstacle != null)
		{
			// Cover is offered only at matching rounded heights: y values of 0.4 and 0.6 round to
			// 0 and 1, so no button appears.
			if(Mathf.RoundToInt(transform.position.y) == Mathf.RoundToInt(obstacle.transform.position.y))
			{
				if(attacking == false)
				{
				if(GUI.Button(AttackR,"",Cover))
				{
					
					coverToggle = !coverToggle;
				}
				}
				
			}
		}
		}
		
	
	// Update is called once per frame
	void Update ()
	{
		// Reads the per-frame state in order: message and level timers, input and the stealth bar,
		// cover movement, target detection and distances, the takedown, and then crouch, exit and
		// pistol keys.
		if(checkMessage)
		{
			
			messageTimer -= Time.deltaTime;
			
			if(messageTimer <0f)
			{
				keyLabel.IsVisible = false;
				checkMessage = false;
			}
			
			
		}
		
		if(togglePanel == true)
		{
			panelTimer -= Time.deltaTime;
			
			if(panelTimer <0f)
			{
				print ("complete");
				LevelComplete.isComplete = true;
				CF.SetActive(false);
				togglePanel = false;
			}
			
		}
		
		if(anim.GetBool("Dead") == true)
		{
			// Shares panelTimer with the level-complete countdown; once it falls below zero, OnGUI
			// also disables this script.
			panelTimer -= Time.deltaTime;
			if(panelTimer <0f)
			{
					CF.SetActive(false);
					togglePanel = false;
			}
		}
		
		if(anim.GetBool("Pistol") == true)
		{
			// With the pistol out, forward input stays within 0.2, so only the slow stealth band
			// applies.
			v = Mathf.Clamp(CFInput.GetAxis ("Vertical"), -0.2f, 0.2f);
		}
		else
		{
		v = CFInput.GetAxis("Vertical");
		}
		h = CFInput.GetAxis("Horizontal");
		anim.SetFloat("turn", h);
		
		// Each change is per frame, not scaled by deltaTime. A slow walk adds 0.01 while the bar
		// is at or below 0.49, so 0.49 becomes 0.50 and then stops rising.
		if(v >0f && v <= 0.5f)
		{
			if(stealthbar.Value <= 0.49f)
			{
				stealthbar.Value += 0.01f;
			}
			
		}
		
		// Moving fast adds 0.08 when standing, plus 0.01 while the bar is below 0.39.
		if(v >0.5f)
		{
			
			if(crouch == false)
			{
				stealthbar.Value += 0.08f;
			}
			if(stealthbar.Value < 0.39f)
			{
				stealthbar.Value += 0.01f;
			}
			
		}
		
		if(v == 0f)
		{
			
			stealthbar.Value -= 0.05f;
		}
		
		// Moving backward adds 0.08 when standing and below 0.39, plus 0.01 while below 0.29.
		if(v < 0f && v >= -1)
		{
			
			if(crouch == false && stealthbar.Value <0.39f)
			{
				stealthbar.Value += 0.08f;
			}
			if(stealthbar.Value <0.29f)
			{
				stealthbar.Value += 0.01f;
			}
			
		}
		
		
		if(coverToggle == true && 
		anim.GetBool("TowardsCover") == true && anim.GetBool("TakeCover") == true )
		{
			// Turns the back to the obstacle and creeps toward it at half a unit per second until
			// contact sets sticky.
			transform.rotation = Quaternion.LookRotation(transform.position - obstacle.transform.position);
			if(sticky == false)
			{
				transform.position = Vector3.MoveTowards(transform.position, obstacle.transform.position, Time.deltaTime/2f);
				
			}
		}
		
		if(coverToggle == false)
		{
			// Targets are refreshed only out of cover, so they stay fixed while in cover.
			Detection(detectPoint.position);
		}
		
		if(vincnt != null)
		{
			distance = Vector3.Distance(vincnt.transform.position, transform.position);
			
			enmy = vincnt.GetComponent<Animator>();
			
		}
		
		if(obstacle != null)
		{
			dist = Vector3.Distance(obstacle.transform.position, transform.position);
			// Within 7 units with cover on, the player faces the obstacle until contact sets
			// TakeCover; beyond 7 units, cover is cancelled.
			if(dist <= 7f)
			{
				if(coverToggle == true)
				{
					print ("Taking cover");
					anim.SetBool("TowardsCover", true);
					if(anim.GetBool("TowardsCover") == true
				&& anim.GetBool("TakeCover") == false)
					{
						transform.rotation = Quaternion.LookRotation((obstacle.transform.position -transform.position).normalized);
					}
				}
				else
				{
					anim.SetBool("TakeCover", false);
					anim.SetBool("TowardsCover", false);
				}
			}
			else
			{
				coverToggle = false;
			}
		
		}
		
		// Runs every frame, overriding any TakeCover that OnCollisionEnter set while cover was
		// off.
		if(coverToggle == false)
				{
					anim.SetBool("TakeCover", false);
					anim.SetBool("TowardsCover", false);
					
				}
		
		if(distance <= 4f && vincnt != null)
		{
			
			if(attToggle == true)
			{
			anim.SetFloat("Distance", distance);
			anim.SetBool("Pistol", false);
			if(count == 0)
			{
			// The integer overload excludes 4, giving 1, 2 or 3: 2 picks AttackPoint, 1 picks
			// AttackPoint2, and 3 picks AttackPoint3.
			rand = Random.Range(1, 4);
			if(rand == 2)
			{
				point = attackPoint;
			}
			else if(rand == 1)
			{
				point = attackPoint2;
			}
			else if(rand == 3)
			{
				point = attackPoint3;
			}
			count++;
			}
			
			if(point != null)
			{
			 point_dif = point.transform.position - transform.position;
			
				if(MoveTowTog == true)
				{
					// Approaches at 2 units per second.
					transform.position =  Vector3.MoveTowards(transform.position,point.transform.position, 2f * Time.deltaTime);
				}
			}
			// Each branch does the same: on arrival it stops moving, faces the target, sends rand
			// as "Animation" to both animators, removes the target's Rigidbody and collider, and
			// sets rand to 6.
			if(rand == 1)
			{
				transform.LookAt(vincnt.transform.position);
					anim.SetBool("Attack", true);
					
				if(Mathf.RoundToInt(point_dif.z) == 0 && Mathf.RoundToInt(point_dif.x) == 0)
				{
					MoveTowTog = false;
					transform.LookAt(vincnt.transform.position);
					anim.SetFloat("Animation", rand);
					enmy.SetFloat("Animation", rand);
					Destroy(enmy.GetComponent<Rigidbody>());
					enmy.GetComponent<CapsuleCollider>().enabled = false;
					anim.SetBool("Attack", false);
					rand = 6;
					
				}
			}
			if(rand == 2)
			{
				transform.LookAt(vincnt.transform.position);
				anim.SetBool("Attack", true);
					 if(Mathf.RoundToInt(point_dif.z) == 0 && Mathf.RoundToInt(point_dif.x) == 0)
				{
					MoveTowTog = false;
					transform.LookAt(vincnt.transform.position);
					anim.SetFloat("Animation", rand);
					enmy.SetFloat("Animation", rand);
					Destroy(enmy.GetComponent<Rigidbody>());
					enmy.GetComponent<CapsuleCollider>().enabled = false;
					anim.SetBool("Attack", false);
					rand = 6;
					
				}
			}
			if(rand == 3)
			{
				transform.LookAt(vincnt.transform.position);
				
					anim.SetBool("Attack", true);
					
				if(Mathf.RoundToInt(point_dif.z) == 0 && Mathf.RoundToInt(point_dif.x) == 0)
				{
					MoveTowTog = false;
					transform.LookAt(vincnt.transform.position);
					anim.SetFloat("Animation", rand);
					enmy.SetFloat("Animation", rand);
					Destroy(enmy.GetComponent<Rigidbody>());
					enmy.GetComponent<CapsuleCollider>().enabled = false;
					anim.SetBool("Attack", false);
					rand = 6;
					
				}
			}
			
			if(rand == 4)
			{
				transform.LookAt(vincnt.transform.position);
					anim.SetBool("Attack", true);
					
				if(Mathf.RoundToInt(point_dif.z) == 0 && Mathf.RoundToInt(point_dif.x) == 0)
				{
					transform.LookAt(vincnt.transform.position);
					anim.SetFloat("Animation", rand);
					enmy.SetFloat("Animation", rand);
					Destroy(enmy.GetComponent<Rigidbody>());
					enmy.GetComponent<CapsuleCollider>().enabled = false;
					anim.SetBool("Attack", false);
					rand = 6;
					
				}
			}
			
			if(rand == 5)
			{
				transform.LookAt(vincnt.transform.position);
					anim.SetBool("Attack", true);
					
				if(Mathf.RoundToInt(point_dif.z) == 0 && Mathf.RoundToInt(point_dif.x) == 0)
				{
					transform.LookAt(vincnt.transform.position);
					anim.SetFloat("Animation", rand);
					enmy.SetFloat("Animation", rand);
					Destroy(enmy.GetComponent<Rigidbody>());
					enmy.GetComponent<CapsuleCollider>().enabled = false;
					anim.SetBool("Attack", false);
					rand = 6;
					
				}
			}
			
			}
			
		}
		// The collider height follows the animator's "ColliderHeight" value every frame.
		col.height = anim.GetFloat("ColliderHeight");
		
		if(CFInput.GetKeyDown(KeyCode.C))
		{
			crouch = !crouch;
			// Toggles the field and the animator flag together so they stay in step.
			anim.SetBool("Crouch", !anim.GetBool("Crouch"));
		}
		
		if(Application.loadedLevelName == "Level" && countEnemy >= 6)
		{
			doorPoint.SetActive(true);
			doorPortal.SetActive(true);
		}
		if(Application.loadedLevelName == "Level2C" && countEnemy >= 8)
		{
			doorPoint.SetActive(true);
			doorPortal.SetActive(true);
		}
		
		
		// F is ignored during a takedown or before the pistol is allowed.
		if(CFInput.GetKeyDown(KeyCode.F) == true && attToggle == false && isPistol == true)
		{
			anim.SetBool("Pistol",!anim.GetBool("Pistol"));
			if(anim.GetBool("Pistol") == true)
			{
				// Remembered so BackToIDLE can restore the pistol after a takedown.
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
				// Cleared again by PutBack, which also hides the pistol.
				anim.SetBool("holster", true);
				ikPoint.GetComponent<VerticalLook>().enabled = false;
			}
		}
		
		}
		
		/// <summary>
		/// f == 1 finishes a takedown: it counts the kill, destroys and clears the target, clears cover,
		/// and restores the pistol if it was drawn. f == 2 clears crouch.
		/// </summary>
		public void BackToIDLE(float f)
		{
			if(f == 1)
			{
				anim.SetFloat("Animation", -1f);
				Destroy(vincnt);
				vincnt = null;
				attackPoint = null;
				// Resetting rand and count makes the next takedown roll a new attack point.
				rand = 0;
				count = 0;
				attToggle = false;
				coverToggle = false;
				countEnemy++;
				if(drawPistol == true)
				{
					anim.SetBool("Pistol", true);
					
					GetComponent<BotControlScript>().turnOn();
					GetComponent<AimIK>().enabled = true;
					ikPoint.GetComponent<VerticalLook>().enabled = true;
				}
				
				// Keeps only the yaw, undoing any tilt that LookAt left during the takedown.
				transform.localEulerAngles = new Vector3(0,transform.eulerAngles.y,0);
				MoveTowTog = true;
			}
			
			if(f == 2)
			{
				anim.SetBool("Crouch", false);
				crouch = false;
				
			}
		}
		
		public void FireAdam(float foo)
		{
			if(foo == 1)
			{
				
				// Plays the shot and spawns Muzzle at pointAdam's pose.
				audio.PlayOneShot(PistolFire);
				Instantiate(Muzzle, pointAdam.transform.position, pointAdam.transform.rotation);
				foo = 0f;
				
			}
		}
		public void PutBack(float f)
		{
			if(f == 1)
			{
				// Ends holstering by clearing the flag and hiding the pistol.
				audio.PlayOneShot(inHolster);
				anim.SetBool("holster", false);
				Pistol.SetActive(false);
				f = 0f;
			}
		}
		
		public void DrawPistol(float f)
		{
			if(f == 1)
			{
				audio.PlayOneShot(outHolster);
				// The only shown place that makes the pistol visible after Start hides it.
				Pistol.SetActive(true);
				f = 0f;
			}
		}
		
		public void Picked(float f)
		{
			if(f == 1)
			{
				// Ends the pickup crouched, reveals the exit, removes the pickup and its pointer,
				// and shows the bullet label.
				anim.SetBool("Crouch", true);
				crouch = true;
				anim.SetBool("pickup", false);
				
				doorPoint.SetActive(true);
				doorPortal.SetActive(true);
				Destroy(Pointer);
				Destroy(objectToPick);
				
				bulletlbl.IsVisible = true;
				
			}
		}
		
		public void BloodSplash(float foo)
		{
		if(foo == 1)
		{
			// Spawns blood at bloodPoint and plays the churi clip.
			Instantiate(blood, bloodPoint.transform.position, bloodPoint.transform.rotation);
			audio.PlayOneShot(churi);
		}
		}
		
	}
