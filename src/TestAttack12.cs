/*
 * Runs the player's side of a stealth takedown and a stealth meter. When this object's trigger
 * touches one tagged Vincent, it caches that target and five named child points. Within 3 units,
 * OnGUI shows an attack button that sets check_attack. Update then picks one of the five points at
 * random, walks toward it and sends the matching Animation value to both animators. BackToIDLE
 * resets that state, while Detected, OutOfSight and a 10-second timer in Update switch the static
 * look flag and the target's walk parameter.
 */
using UnityEngine;
public class TestAttack12 : MonoBehaviour {
		
	public dfProgressBar stealthbar;
	CapsuleCollider col;

	Animator anim;

	Animator enmy;

	/// <summary>
	/// Holds last frame's vertical input, because Update adjusts the stealth bar before it reads
	/// the axis again. Detected and the on-screen label divide it by 1.5.
	/// </summary>
	public static float  v ;

	public static float h ;
	Vector3 distance;
	Vector3 point_dif;
	float counter =0;

	public GameObject vincnt;

	public GameObject back_neckbreak;
	public GameObject backgrab;
	public GameObject backhold;
	public GameObject backsneck;
	public GameObject bacljaw;
	/// <summary>
	/// 0 means no takedown and 1 to 5 picks one of the five back points. 6 marks a finished
	/// approach, so no branch in Update matches again until BackToIDLE(1) sets it back to 0.
	/// </summary>
	int rand;

	/// <summary>
	/// Makes the random pick happen once per takedown. BackToIDLE(1) clears it.
	/// </summary>
	int count;
	bool move;
	bool wapis;

	bool crouch;
	GameObject point;

	static int attackState = Animator.StringToHash("Base Layer.Attack");
	AnimatorStateInfo animationState;

	public Texture btnTex;
	public Rect AttackR;
	public GUIStyle Attack;
	
	
	bool check_attack;
	bool adamSighted;
	bool inSight;

	public static bool look; 
	public float timer;
	public float stealthValue;

	float native_width = 1280;
	float native_height = 800;
	// Use this for initialization
	void Start () {
		col = GetComponent<CapsuleCollider>();
		anim = GetComponent<Animator>();
		check_attack=false;
		adamSighted = false;
		inSight = false;
		timer = 10;

		v=0;
	}

	void OnTriggerEnter (Collider col){
		if (col.collider.tag == "Vincent"){
			vincnt = col.gameObject;
			back_neckbreak = 	col.gameObject.transform.FindChild("back_neckbreak").gameObject;
			backgrab = 	col.gameObject.transform.FindChild("backgrab").gameObject;
			backhold = 	col.gameObject.transform.FindChild("backhold").gameObject;
			backsneck = 	col.gameObject.transform.FindChild("backsneck").gameObject;
			bacljaw = 	col.gameObject.transform.FindChild("bacljaw").gameObject;
		}
	}
	void FixedUpdate(){
		animationState = anim.GetCurrentAnimatorStateInfo(0);
	}
	public void OnGUI()
	{
		// Scales GUI laid out at 1280x800 to the real screen. At 1920x1080 the factors are 1.5 and
		// 1.35.
		float wScale = Screen.width / native_width;
		float hScale = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, 
			new Vector3 (wScale, hScale, 1));
		
		// Top-left button reloads the current level.
		if(GUI.Button(new Rect(10, 10, 50, 50), btnTex)) {
			Application.LoadLevel (Application.loadedLevel);
		}

		// distance is the offset to the guard; the button shows within 3 units of it.
		if (distance.magnitude <3 && vincnt!= null && GUI.Button(AttackR, string.Empty,Attack)){
			// Stays true until BackToIDLE(1), so Update measures the offset to the chosen point
			// again every frame.
			check_attack = true;
		}
		GUI.Label (new Rect(500,10,100,100),(v/1.5f)+"");

	}
	// Update is called once per frame
	void Update () {

		// Per frame, input from 0 to 0.5 adds 0.01 while the bar is at most 0.49. Faster input
		// adds 0.08 unless crouching, plus 0.01 while the bar is under 0.39. No input takes off
		// 0.01. Example: input 0.8 standing with the bar at 0.3 gives 0.39. Negative input changes
		// nothing.
		if(v>0 && v<=0.5f && stealthbar.Value <=0.49f){
			stealthbar.Value += 0.01f;	
		}else if (v>0.5f){
			if (!crouch){
			stealthbar.Value +=0.08f;	
			}
			if (stealthbar.Value <0.39f){
				stealthbar.Value +=0.01f;	
			}		
		}else if (v==0){
			stealthbar.Value -=0.01f;	
		}
		v=CFInput.GetAxis("Vertical");
		if(rand>0){
			// Once a takedown number is set, the target is scheduled for destruction 6 seconds
			// later.
			Destroy(vincnt,6);
		}
		if (vincnt !=null){
			distance = vincnt.transform.position - transform.position;
			enmy = vincnt.GetComponent<Animator>();
		}
		 if(distance.magnitude <=3 && vincnt!=null){			
			if(check_attack){
				if (count == 0){
					// Integer Range leaves out the maximum, so rand is 1 to 5.
					rand = Random.Range(1,6);
				if (rand == 1){
					point = bacljaw;
				}
				if (rand == 2){
					point = backgrab;
				} 
				if (rand == 3){
					point = backhold;
				}
				if (rand == 4){
					point = backsneck;
				}
				if (rand == 5){
					point = back_neckbreak;
				}
					count++;
				}
					
			point_dif = point.transform.position - transform.position;
			}

			// The five branches differ only in the point they move toward, at one unit per second.
			// Each ends when the offset to the chosen point has no positive x or z.
			if (rand == 1){
				transform.LookAt(vincnt.transform.position);
				anim.SetBool("Attack",true);

				transform.position = Vector3.MoveTowards(transform.position,bacljaw.transform.position,Time.deltaTime);
				if (point_dif.z <=0 && point_dif.x <=0){
					anim.SetFloat("Animation",rand);
					enmy.SetFloat("Animation",rand);
					anim.SetBool("Attack",false);
					rand = 6;
				}

			}
			if (rand == 2){
				transform.LookAt(vincnt.transform.position);
				anim.SetBool("Attack",true);
				
				transform.position = Vector3.MoveTowards(transform.position,backgrab.transform.position,Time.deltaTime);
				if (point_dif.z <=0 && point_dif.x <=0){
					anim.SetFloat("Animation",rand);
					enmy.SetFloat("Animation",rand);
					anim.SetBool("Attack",false);
					rand = 6;
				}
			}
			if (rand == 3){
				transform.LookAt(vincnt.transform.position);
				anim.SetBool("Attack",true);
				
				transform.position = Vector3.MoveTowards(transform.position,backhold.transform.position,Time.deltaTime);
				if (point_dif.z <=0 && point_dif.x <=0){
					anim.SetFloat("Animation",rand);
					enmy.SetFloat("Animation",rand);
					anim.SetBool("Attack",false);
					rand = 6;
				}
			} 
			if (rand == 4){
				transform.LookAt(vincnt.transform.position);
				anim.SetBool("Attack",true);
				
				transform.position = Vector3.MoveTowards(transform.position,backsneck.transform.position,Time.deltaTime );
				if (point_dif.z <=0 && point_dif.x <=0){
					anim.SetFloat("Animation",rand);
					enmy.SetFloat("Animation",rand);
					anim.SetBool("Attack",false);
					rand = 6;
				}
			} 
			if (rand == 5){
				transform.LookAt(vincnt.transform.position);
				anim.SetBool("Attack",true);
				
				transform.position = Vector3.MoveTowards(transform.position,back_neckbreak.transform.position,Time.deltaTime );
				if (point_dif.z <=0 && point_dif.x <=0){
					anim.SetFloat("Animation",rand);
					enmy.SetFloat("Animation",rand);
					anim.SetBool("Attack",false);
					rand = 6;
				}
			}
				
		}


		// The animation drives collider height through the ColliderHeight parameter.
		col.height = anim.GetFloat("ColliderHeight");
		
		h=CFInput.GetAxis("Horizontal");
		anim.SetFloat("turn",h);

		// C flips the Crouch parameter, but crouch is set true either way. Only BackToIDLE(2)
		// clears it.
		if (CFInput.GetKeyDown(KeyCode.C)){
			anim.SetBool("Crouch",!anim.GetBool("Crouch"));
			crouch = true;
		}
		// After 10 seconds, adamSighted stays set only if inSight is still true. OutOfSight then
		// clears look and the target's walk, and the timer restarts.
		if (adamSighted) {
			timer -= Time.deltaTime;
			if (timer <= 0.0f) {
				if(!inSight) {
					adamSighted = false;
				}
				OutOfSight();
				timer = 10;
			}
		}
}
	/// <summary>
	/// f picks the reset. 1 ends a takedown and forgets the target so a new trigger can set it. 2
	/// ends crouching.
	/// </summary>
	public void BackToIDLE(float f){
		if (f==1){
			anim.SetFloat("Animation",-1);	
			vincnt = null;
			back_neckbreak = null;
			backgrab = null;
			backhold = null;
			backsneck = null;
			bacljaw = null;
			rand =0;
			count =0;
			check_attack =false;
		}
		if (f==2){
			anim.SetBool("Crouch",false);
			crouch = false;
		}

	}
	
	public void Detected()
	{
		inSight = true;
		// v/1.5 above 0.5 means vertical input over 0.75, so slower movement does not start a
		// sighting.
		if (v/1.5f>0.5f && vincnt!=null){
			adamSighted = true;
			look = true;
			enmy.SetBool("walk", true);
		}
	}
	
	public void OutOfSight()
	{
		inSight = false;
		if (vincnt!=null){
			look = false;
			enmy.SetBool("walk", false);
		}
	}

}
