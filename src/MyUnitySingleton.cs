using UnityEngine;


public class MyUnitySingleton : MonoBehaviour {
	
	private static MyUnitySingleton instance = null;
	public static MyUnitySingleton Instance {
		get { return instance; }
	}
	
	// Use this for initialization
	void Awake() {
		if(instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Use this for initialization
	void Start ()
	{
		if(!GetComponent<AudioSource>().audio.isPlaying){
			GetComponent<AudioSource>().audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
}
