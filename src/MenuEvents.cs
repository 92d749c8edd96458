using UnityEngine;

/// <summary>
/// The menu's back button state; while backbtn is set the mission slider holds still.
/// </summary>
public class MenuEvents : MonoBehaviour {

	public static bool backbtn;
}
