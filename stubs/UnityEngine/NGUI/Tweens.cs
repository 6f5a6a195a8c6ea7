// Stand-in for NGUI 2 tweens (IgnoreTimeScale, UITweener, TweenPosition, TweenScale), written from the game's calls.
using UnityEngine;

/// <summary>
/// Tweens move an object's local position or scale from one value to another over duration seconds,
/// counted in real time unless ignoreTimeScale is cleared, with Sample applying the easing before
/// OnUpdate sets the value.
/// </summary>
public class IgnoreTimeScale : MonoBehaviour
{
	float mLast;
	bool mTimeStarted;

	protected void OnEnable() { mTimeStarted = false; }

	// real seconds since the previous call (0 at the first)
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta = mTimeStarted ? Mathf.Max(0f, now - mLast) : 0f;
		mTimeStarted = true;
		mLast = now;
		return delta;
	}
}

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	float mTime;

	protected void Update()
	{
		float dt = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		mTime += dt;
		if (mTime < delay) return;
		float t = duration > 0f ? (mTime - delay) / duration : 1f;
		if (style == Style.Loop) t -= Mathf.Floor(t);
		else if (style == Style.PingPong) { t %= 2f; if (t > 1f) t = 2f - t; }
		else if (t >= 1f)
		{
			Sample(1f, true);
			if (onFinished != null) onFinished(this);
			// the receiver, or this object when none is set
			if (!string.IsNullOrEmpty(callWhenFinished))
				(eventReceiver != null ? eventReceiver : gameObject).SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			// a callback may have Reset the tween to run again
			if (mTime >= delay + duration) enabled = false;
			return;
		}
		Sample(t, false);
	}

	public void Reset() { mTime = 0f; Sample(0f, false); }

	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
		else if (method == Method.EaseOut) f = Mathf.Sin(0.5f * Mathf.PI * f);
		else if (method == Method.EaseInOut) f = f - Mathf.Sin(2f * Mathf.PI * f) / (2f * Mathf.PI);
		OnUpdate(f, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// gets or adds the tween on go and starts it from the beginning
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mTime = 0f;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}
