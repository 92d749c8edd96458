using UnityEngine;

public class MusicManager : MonoBehaviour {

	public AudioClip sound;
	
	// Use this for initialization
	void Awake () {
		if(PlayerPrefs.GetInt("Music")==1){
			GameObject gameMusic = GameObject.Find("GameMusic");
			gameMusic.audio.clip = sound;
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
