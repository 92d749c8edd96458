using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of the typed tweens. Play drives the property or field MemberName of Target from
/// StartValue to EndValue over Length seconds. Elapsed time is unscaled, so a tween also plays
/// while Time.timeScale is 0.
/// </summary>
public abstract class dfTweenComponent<T> : dfTweenPlayableBase
{
	public string tweenName = string.Empty;
	public Component Target;
	public string MemberName;
	public T StartValue;
	public T EndValue;
	public float Length = 1f;

	private bool isPlaying;
	private float startTime;

	public override string TweenName
	{
		get { return tweenName; }
		set { tweenName = value; }
	}

	public override bool IsPlaying
	{
		get { return isPlaying; }
	}

	public abstract T offset(T lhs, T rhs);

	public abstract T evaluate(T startValue, T endValue, float time);

	protected static float Lerp(float start, float end, float time)
	{
		return start + (end - start) * time;
	}

	public override void Play()
	{
		startTime = Time.realtimeSinceStartup;
		isPlaying = true;
		setValue(StartValue);
	}

	public override void Stop()
	{
		isPlaying = false;
	}

	public override void Reset()
	{
		isPlaying = false;
		setValue(StartValue);
	}

	void Update()
	{
		if (!isPlaying)
			return;
		float time = Mathf.Min((Time.realtimeSinceStartup - startTime) / Length, 1f);
		setValue(evaluate(StartValue, EndValue, time));
		if (time >= 1f)
			isPlaying = false;
	}

	private void setValue(T value)
	{
		if (Target == null)
			return;
		PropertyInfo property = Target.GetType().GetProperty(MemberName);
		if (property != null)
			property.SetValue(Target, value, null);
		else
			Target.GetType().GetField(MemberName).SetValue(Target, value);
	}
}
