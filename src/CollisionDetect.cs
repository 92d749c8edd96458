/*
 * Each frame, casts a ray forward and steps one unit forward while the first hit isn't tagged
 * Player; on a Player hit, it jumps to goBack's position when that object's TempCheck.goBack is
 * set.
 */
using UnityEngine;

public class CollisionDetect : MonoBehaviour {
	private RaycastHit hit;
	private Ray ray;
	public GameObject goBack;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		ray = new Ray(transform.position, transform.forward);
		
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.collider.tag != "Player")
			{
				transform.Translate(Vector3.forward, Space.Self);
			}
			else
			{
			if(goBack.GetComponent<TempCheck>().goBack)
			{
				transform.position = goBack.transform.position;
			}
			}
		}
	
	}
}
