/*
 * Tweens a rotation, combining offsets by quaternion multiplication.
 */
using UnityEngine;

[AddComponentMenu("Daikon Forge/Tweens/Rotation")]
public class dfTweenRotation : dfTweenComponent<Quaternion>
{
	public override Quaternion offset(Quaternion lhs, Quaternion rhs)
	{
		return lhs * rhs;
	}

	public override Quaternion evaluate(Quaternion startValue, Quaternion endValue, float time)
	{
		return Quaternion.Euler(LerpEuler(startValue.eulerAngles, endValue.eulerAngles, time));
	}

	private static Vector3 LerpEuler(Vector3 startValue, Vector3 endValue, float time)
	{
		return new Vector3(LerpAngle(startValue.x, endValue.x, time), LerpAngle(startValue.y, endValue.y, time), LerpAngle(startValue.z, endValue.z, time));
	}

	private static float LerpAngle(float startValue, float endValue, float time)
	{
		// Takes the shortest way round. From 350 to 10, Repeat gives 20, so the angle goes 350 to
		// 370, the same as 10. From 10 to 350 the gap of 340 becomes -20.
		float gap = Mathf.Repeat(endValue - startValue, 360f);
		if (gap > 180f)
		{
			gap -= 360f;
		}
		return startValue + gap * time;
	}
}
