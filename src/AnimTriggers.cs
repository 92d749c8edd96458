using UnityEngine;

/// <summary>
/// The player's animation triggers, switched off through enabled when the player dies.
/// </summary>
public class AnimTriggers : MonoBehaviour {
}
