// Replacement for the DOTween plug-in: TweenerCore, the tweener of one value type.
using System;

namespace DG.Tweening.Core
{
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		public DOGetter<T1> getter;
		public DOSetter<T1> setter;
		public T2 startValue, endValue;
		internal readonly Func<T2, T2, float, T1> lerp;
		internal readonly Func<T1, T2> store;

		internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
			Func<T2, T2, float, T1> lerp, Func<T1, T2> store)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			this.lerp = lerp;
			this.store = store;
		}

		internal override void Startup()
		{
			startValue = store(getter());
		}

		internal override void Apply(float pos)
		{
			float t = duration <= 0f ? 1f : pos / duration;
			float e = t >= 1f && easeCurve == null ? 1f : EasedT(t);
			try { setter(lerp(startValue, endValue, e)); }
			catch (Exception ex) { UnityEngine.Debug.LogException(ex); DoKill(false); }
		}

		void Changed(float newDuration)
		{
			started = true;
			if (newDuration > 0f) duration = newDuration;
			elapsed = 0f;
			complete = false;
			completedLoops = 0;
		}

		public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f)
		{
			startValue = (T2)newStartValue;
			Changed(newDuration);
			return this;
		}

		public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false)
		{
			if (snapStartValue || !started) startValue = store(getter());
			endValue = (T2)newEndValue;
			Changed(newDuration);
			return this;
		}

		public override Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1f)
		{
			startValue = (T2)newStartValue;
			endValue = (T2)newEndValue;
			Changed(newDuration);
			return this;
		}
	}
}
