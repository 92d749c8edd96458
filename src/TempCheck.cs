using UnityEngine;

public class TempCheck : MonoBehaviour {

    RaycastHit hit;
    Ray ray;
    public bool goBack;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The ray starts at this object's position and follows its forward axis.
        ray = new Ray(transform.position, transform.forward);
        // If the ray hits nothing, goBack keeps its value from the last hit.
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.tag != "Player")
            {
                goBack = false;
            }
            else
            {
                goBack = true;
            }
        }
	}
}
