// Replacement for the DOTween plug-in: Sequence, tweens and callbacks laid out on one timeline.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			public float at;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		readonly List<Item> items = new List<Item>();
		float lastAppendAt;

		internal Sequence() { ease = Ease.Linear; }

		internal void AddTween(float at, Tween t, bool isAppend)
		{
			if (t == null || t.killed || t == this) return;
			t.isNested = true;
			t.playing = false;
			DOTween.Remove(t);
			items.Add(new Item { at = at, tween = t });
			lastAppendAt = at;
			duration = Math.Max(duration, at + t.Span);
		}

		internal void AddCallback(float at, TweenCallback cb)
		{
			items.Add(new Item { at = at, callback = cb });
			duration = Math.Max(duration, at);
		}

		internal float LastAppendAt { get { return lastAppendAt; } }

		// Moves everything later by interval.
		internal void Prepend(float interval)
		{
			foreach (Item i in items) i.at += interval;
			lastAppendAt += interval;
			duration += interval;
		}

		internal void Grow(float interval) { duration += interval; }

		internal override void Startup() { }

		internal override void Apply(float pos)
		{
			// The sequence's own ease remaps time over the whole timeline.
			float p = duration <= 0f ? pos : duration * EasedT(pos / duration);
			if (pos >= duration) p = duration;
			foreach (Item i in items.ToArray())
			{
				if (i.tween != null)
				{
					float local = p - i.at - i.tween.delay;
					// At the sequence's end every tween ends too, whatever the rounding of the times.
					if (pos >= duration) local = Math.Max(local, i.tween.duration * Math.Max(1, i.tween.loops));
					if (local >= 0f) i.tween.RenderAt(local);
				}
				else if (!i.fired && p >= i.at)
				{
					i.fired = true;
					Call(i.callback);
				}
			}
		}

		internal override void ResetLoop()
		{
			for (int n = items.Count - 1; n >= 0; n--)
			{
				Item i = items[n];
				i.fired = false;
				if (i.tween == null) continue;
				i.tween.complete = false;
				i.tween.completedLoops = 0;
				i.tween.ResetLoop();
				if (i.tween.started) i.tween.Apply(0f);
			}
		}

		internal void KillChildren()
		{
			foreach (Item i in items) if (i.tween != null) { i.tween.isNested = false; i.tween.Kill(); }
		}
	}
}
