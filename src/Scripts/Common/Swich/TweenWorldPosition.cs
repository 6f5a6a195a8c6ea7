/*
 * A UITweener that moves an object's world position, not its local one, in a straight line as the
 * factor goes from 0 to 1. Begin starts from the current world position. A duration of zero or
 * less jumps to the end and disables the tween.
 */
using UnityEngine;

/// <summary>
/// Tween the object's world position.
/// </summary>

[RequireComponent(typeof(Transform))]
public class TweenWorldPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	Transform mTrans;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public Vector3 position { get { return cachedTransform.position; } set { cachedTransform.position = value; } }

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished)
	{
		// Linear blend: factor 0.25 from (0,0,0) to (8,0,0) gives (2,0,0).
		cachedTransform.position = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenWorldPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenWorldPosition comp = UITweener.Begin<TweenWorldPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
