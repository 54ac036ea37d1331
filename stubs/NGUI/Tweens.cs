// Stand-in for NGUI's tweens: each moves one value on its own GameObject from `from` to `to` over
// `duration` seconds after `delay`, once, looping or ping-ponging, and calls onFinished when a
// one-shot tween ends. As in NGUI, tweens ignore Time.timeScale.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	/// <summary>The finished call the scene wires.</summary>
	public Action onFinished;

	float factor, direction = 1, startTime;
	bool begun;

	public float tweenFactor { get { return factor; } }

	void Update ()
	{
		float now = Time.realtimeSinceStartup;
		if (!begun) {
			begun = true;
			startTime = now + delay;
		}
		if (now < startTime)
			return;
		factor += (duration > 0 ? Time.unscaledDeltaTime / duration : 1f) * direction;
		if (style == Style.Loop && (factor > 1 || factor < 0)) {
			factor -= Mathf.Floor (factor);
		} else if (style == Style.PingPong && (factor > 1 || factor < 0)) {
			factor = factor > 1 ? 2 - factor : -factor;
			direction = -direction;
		} else if (style == Style.Once && (factor > 1 || factor < 0)) {
			factor = Mathf.Clamp01 (factor);
			Sample (factor);
			enabled = false;
			if (onFinished != null)
				onFinished ();
			return;
		}
		Sample (factor);
	}

	void Sample (float f)
	{
		double v = method == Method.EaseInOut ? f - Math.Sin (f * 2 * Math.PI) / (2 * Math.PI) : f;
		OnUpdate ((float)v);
	}

	protected abstract void OnUpdate (float v);

	public void Play (bool forward = true)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}
	public void PlayForward () { Play (true); }
	public void PlayReverse () { Play (false); }

	/// <summary>Back to the start of the current direction, waiting for the delay again.</summary>
	public void ResetToBeginning ()
	{
		begun = false;
		factor = direction < 0 ? 1 : 0;
		Sample (factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate (float v)
	{
		UIWidget w = GetComponent<UIWidget> ();
		if (w != null)
			w.alpha = from + (to - from) * v;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate (float v) { transform.localPosition = Vector3.Lerp (from, to, v); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate (float v) { transform.localRotation = Quaternion.Euler (Vector3.Lerp (from, to, v)); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate (float v) { transform.localScale = Vector3.Lerp (from, to, v); }
}
