/*
 * A float tween that interpolates linearly, so from 10 to 20 at time 0.25 Update writes 12.5.
 */
using UnityEngine;

[AddComponentMenu("Daikon Forge/Tweens/Float")]
public class dfTweenFloat : dfTweenComponent<float>
{
	/// <summary>
	/// Offset is plain addition.
	/// </summary>
	public override float offset(float lhs, float rhs)
	{
		return lhs + rhs;
	}

	public override float evaluate(float startValue, float endValue, float time)
	{
		return Lerp(startValue, endValue, time);
	}
}
