using UnityEngine;

public class VerticalLook : MonoBehaviour {

    float v = 0.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
            // Each unit of vertical axis moves the object by 0.1. For example, an axis value of 2
            // held for 10 frames raises it by 2.
            v += CFInput.GetAxis("Mouse Y") * 0.1f;
            // v starts at 0, so the height is measured from world y 0, not from the starting
            // height.
            transform.position = new Vector3(transform.position.x, v, transform.position.z);
	}
}
