using UnityEngine;

/// <summary>
/// On the player. turnOn and turnOff switch the laser sight, the laserRay in the player's
/// children. While fire is set and the sight is on, a "Vincent" under the laser is sent "DEAD".
/// </summary>
public class BotControlScript : MonoBehaviour {

	public bool fire;
	private bool sightOn;

	public void turnOn(){
		GetComponentInChildren<laserRay>().turnOn();
		sightOn = true;
	}

	public void turnOff(){
		GetComponentInChildren<laserRay>().turnOff();
		sightOn = false;
	}

	void Update () {
		if (fire && sightOn){
			GameObject enemy = GetComponentInChildren<laserRay>().GetEnemy();
			if (enemy.tag == "Vincent"){
				enemy.SendMessage("DEAD");
			}
		}
	}
}
