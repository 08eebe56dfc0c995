// Replacement for the DOTween plug-in: Tween, the base of tweeners and sequences, with its timing.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		public object target;
		public TweenCallback onStart, onComplete;

		internal float duration, delay, elapsed;
		internal int loops = 1, completedLoops;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal AnimationCurve easeCurve;
		// Run once the start values are captured, before onStart (the shortcuts use it).
		internal Action afterStartup;
		internal bool autoKill = true, playing = true, killed, started, complete, ignoreTimeScale, isNested;

		internal Tween() { DOTween.Add(this); }

		// Time a tween takes inside a sequence: its delay plus every loop (an endless one counts once).
		internal float Span { get { return delay + duration * Math.Max(1, loops); } }

		internal float EasedT(float t)
		{
			if (easeCurve != null) return easeCurve.Evaluate(t);
			return EaseMath.Evaluate(ease, t);
		}

		// Captures start values the first time the tween is rendered.
		internal abstract void Startup();
		// Puts the target at pos seconds into one loop (0..duration).
		internal abstract void Apply(float pos);
		internal virtual void ResetLoop() { }

		void ApplyLoop(float pos, int loop)
		{
			Apply(loopType == LoopType.Yoyo && (loop & 1) == 1 ? duration - pos : pos);
		}

		// A failing callback is logged and the tween goes on, as in DOTween's safe mode.
		internal static void Call(TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception ex) { Debug.LogException(ex); }
		}

		// Renders the tween p seconds after its delay, firing the callbacks passed on the way.
		internal void RenderAt(float p)
		{
			if (killed || p < 0f) return;
			if (!started)
			{
				started = true;
				Startup();
				if (afterStartup != null) afterStartup();
				Call(onStart);
			}
			int loop;
			float pos;
			bool done = false;
			if (loops >= 0 && (duration <= 0f || p >= duration * loops))
			{
				done = true;
				loop = Math.Max(0, loops - 1);
				pos = duration;
			}
			else if (duration <= 0f)
			{
				loop = 0;
				pos = 0f;
			}
			else
			{
				loop = (int)(p / duration);
				pos = p - loop * duration;
			}
			while (completedLoops < loop)
			{
				ApplyLoop(duration, completedLoops);
				completedLoops++;
				if (loopType != LoopType.Yoyo) ResetLoop();
			}
			ApplyLoop(pos, loop);
			if (done && !complete)
			{
				complete = true;
				Call(onComplete);
			}
		}

		// Called each frame by DOTween for tweens that are not inside a sequence.
		internal void Step(float scaled, float unscaled)
		{
			if (!playing || killed || isNested) return;
			// A tween whose target object was destroyed is killed, as DOTween's safe mode does.
			if (target is UnityEngine.Object o && o == null) { DoKill(false); return; }
			elapsed += (ignoreTimeScale ? unscaled : scaled);
			if (elapsed < delay) return;
			RenderAt(elapsed - delay);
			if (complete)
			{
				playing = false;
				if (autoKill) DoKill(false);
			}
		}

		// Back to the start values, keeping the play state.
		internal void RewindTo(bool includeDelay)
		{
			elapsed = includeDelay ? 0f : delay;
			complete = false;
			completedLoops = 0;
			ResetLoop();
			if (started) Apply(0f);
		}

		internal void DoKill(bool complete)
		{
			if (killed) return;
			if (complete) DoComplete();
			if (killed) return;
			killed = true;
			playing = false;
			DOTween.Remove(this);
			if (this is Sequence) ((Sequence)this).KillChildren();
		}

		internal void DoComplete()
		{
			if (killed || loops < 0 || isNested) return;
			elapsed = delay + duration * loops;
			RenderAt(duration * loops);
			playing = false;
			if (autoKill) DoKill(false);
		}

		internal void DoRestart(bool includeDelay, float changeDelayTo)
		{
			if (killed) return;
			if (changeDelayTo >= 0f) delay = changeDelayTo;
			RewindTo(includeDelay);
			playing = true;
		}

		internal void DoPlay() { if (!killed && !complete) playing = true; }
		internal void DoPause() { playing = false; }
	}
}
