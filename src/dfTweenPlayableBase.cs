/*
 * Base for tween components: subclasses supply the name, play state and Play, Stop and Reset.
 * Enable and Disable toggle the component.
 */
using UnityEngine;

public abstract class dfTweenPlayableBase : MonoBehaviour
{
	public abstract string TweenName
	{
		get;
		set;
	}

	public abstract bool IsPlaying
	{
		get;
	}

	public void Enable()
	{
		enabled = true;
	}

	public void Disable()
	{
		enabled = false;
	}

	public abstract void Play();

	public abstract void Stop();

	public abstract void Reset();

	public override string ToString()
	{
		return TweenName + " - " + base.ToString();
	}
}
