// Stand-in for Control Freak's touch input: CFInput reads UnityEngine.Input, and a
// TouchController holds its touch zones.
using UnityEngine;

public static class CFInput
{
	public static float GetAxis(string axisName)
	{
		return Input.GetAxis(axisName);
	}

	public static bool GetButtonDown(string buttonName)
	{
		return Input.GetButtonDown(buttonName);
	}

	public static bool GetKeyDown(KeyCode key)
	{
		return Input.GetKeyDown(key);
	}
}

public class TouchZone
{
	public bool disableGui = true;
}

public class TouchController : MonoBehaviour
{
	public TouchZone[] touchZones = new TouchZone[0];

	public TouchZone GetZone(int index)
	{
		return touchZones[index];
	}
}
