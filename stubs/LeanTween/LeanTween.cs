// Small working replacement for the LeanTween tween library: value, scale and move tweens with
// an ease and a completion callback, advanced once a frame by the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeOutCubic,
	easeInCubic,
	easeOutExpo,
	easeInExpo,
	easeOutBack
}

public class LTDescr
{
	internal GameObject target;
	internal Action<bool, float> step;
	internal float time;
	internal float passed;
	internal bool paused;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>
	/// The eased share of the way at t from 0 to 1.
	/// </summary>
	internal float Eased(float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeOutCubic:
				return 1f - (1f - t) * (1f - t) * (1f - t);
			case LeanTweenType.easeInCubic:
				return t * t * t;
			case LeanTweenType.easeOutExpo:
				return 1f - (float)Math.Pow(2, -10 * t);
			case LeanTweenType.easeInExpo:
				return (float)Math.Pow(2, 10 * (t - 1));
			case LeanTweenType.easeOutBack:
				const float s = 1.70158f;
				t -= 1f;
				return t * t * ((s + 1f) * t + s) + 1f;
			default:
				return t;
		}
	}
}

public static class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		return Add(gameObject, time, (end, k) => callOnUpdate(end ? to : from + (to - from) * k));
	}

	public static LTDescr value(GameObject gameObject, Action<Vector2> callOnUpdate, Vector2 from, Vector2 to, float time)
	{
		return Add(gameObject, time, (end, k) => callOnUpdate(end ? to : from + (to - from) * k));
	}

	/// <summary>
	/// From the object's local scale when the tween starts.
	/// </summary>
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.localScale;
		return Add(gameObject, time, (end, k) => gameObject.transform.localScale = end ? to : from + (to - from) * k);
	}

	/// <summary>
	/// From the object's local position when the tween starts.
	/// </summary>
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.localPosition;
		return Add(gameObject, time, (end, k) => gameObject.transform.localPosition = end ? to : from + (to - from) * k);
	}

	public static void pauseAll()
	{
		foreach (LTDescr d in tweens)
			d.paused = true;
	}

	public static void reset()
	{
		tweens.Clear();
	}

	static LTDescr Add(GameObject gameObject, float time, Action<bool, float> step)
	{
		LTDescr d = new LTDescr();
		d.target = gameObject;
		d.time = time;
		d.step = step;
		tweens.Add(d);
		return d;
	}

	/// <summary>
	/// Advances every tween by one frame; the last step hands over exactly the end value, then
	/// onComplete runs once. A tween whose object is destroyed stops silently.
	/// </summary>
	internal static void update()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.paused || !tweens.Contains(d))
				continue;
			if (d.target == null)
			{
				tweens.Remove(d);
				continue;
			}
			d.passed += Time.deltaTime;
			// A tween of time t ends on the frame that brings it to t, float rounding aside.
			bool end = d.passed >= d.time - 0.001f;
			Engine.Invoke(() => d.step(end, end ? 1f : d.Eased(d.passed / d.time)));
			if (end)
			{
				tweens.Remove(d);
				if (d.onComplete != null)
					Engine.Invoke(d.onComplete);
			}
		}
	}
}
