using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tweens of one control, played one by one by index.
/// </summary>
public class dfTweenGroup : MonoBehaviour
{
	public List<dfTweenPlayableBase> Tweens = new List<dfTweenPlayableBase>();
}
