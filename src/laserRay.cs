using UnityEngine;

public class laserRay : MonoBehaviour {

	LineRenderer line;
	Ray ray;
	RaycastHit hit;
	bool isOn;

	// Use this for initialization
	void Start () {
		line = gameObject.GetComponent<LineRenderer>();
		isOn = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (isOn){
			ray = new Ray(transform.position,transform.forward);
			line.SetPosition(0,ray.origin);
			// Range is 100 units. On a miss the endpoint and hit keep the last successful raycast.
			RaycastHit rayHit;
			if (Physics.Raycast(ray,out rayHit,100)){
				hit = rayHit;
				line.SetPosition(1,hit.point);
				
				Debug.Log(hit.point);
			}
		}
	
	}
	public void turnOn(){
		line.enabled = true;
		isOn = true;
	}
	/// <summary>
	/// Only hides the line; isOn stays true, so raycasting continues.
	/// </summary>
	public void turnOff(){
		line.enabled = false;
	}

	/// <summary>
	/// hit holds the last successful raycast. Before any hit its collider is null.
	/// </summary>
	public GameObject GetEnemy(){
		return hit.collider.gameObject; 
	}
}
