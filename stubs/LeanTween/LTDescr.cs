// Replacement for the LeanTween plug-in: LTDescr, one running tween and its settings.
using System;
using UnityEngine;

public class LTDescr
{
	public int uniqueId;
	public float delay;
	public float time;
	public AnimationCurve animationCurve;
	public Action onComplete;
	public GameObject gameObject;
	public LeanTweenType tweenType = LeanTweenType.linear;
	public LeanTweenType loopType = LeanTweenType.once;
	public int loopCount;
	public bool useEstimatedTime;

	internal bool hasTarget, started, done;
	internal float passed;
	internal bool backwards;
	// Captures the start value once the delay is over; the apply step gets the eased ratio.
	internal Action begin;
	internal Action<float> apply;

	public LTDescr setEase(LeanTweenType easeType) { tweenType = easeType; animationCurve = null; return this; }
	public LTDescr setEase(AnimationCurve curve) { animationCurve = curve; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setLoopType(LeanTweenType loopType) { this.loopType = loopType; return this; }
	public LTDescr setLoopCount(int loopCount) { this.loopCount = loopCount; return this; }
	public LTDescr setLoopClamp() { loopType = LeanTweenType.clamp; if (loopCount == 0) loopCount = -1; return this; }
	public void cancel() { LeanTween.cancel(uniqueId); }

	// Moves the tween on by dt; returns true once it has finished.
	internal bool Update(float dt)
	{
		if (done) return true;
		if (hasTarget && gameObject == null) return done = true;
		passed += dt;
		if (passed < delay) return false;
		if (!started)
		{
			started = true;
			begin?.Invoke();
		}
		float p = passed - delay;
		float ratio = time <= 0f ? 1f : Math.Min(1f, p / time);
		Apply(backwards ? 1f - ratio : ratio);
		if (ratio < 1f) return false;
		if (loopType == LeanTweenType.once || loopCount == 1) { Finish(); return true; }
		if (loopCount > 1) loopCount--;
		if (loopType == LeanTweenType.pingPong) backwards = !backwards;
		passed = delay + (p - time);
		return false;
	}

	void Apply(float ratio)
	{
		float v = animationCurve != null ? animationCurve.Evaluate(ratio) : LeanEase.Evaluate(tweenType, ratio);
		apply?.Invoke(v);
	}

	void Finish()
	{
		done = true;
		onComplete?.Invoke();
	}
}
