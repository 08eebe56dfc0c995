// Replacement for the DOTween plug-in: DOTween, which creates tweens and advances them each frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenRunner runner;

		internal static void Add(Tween t)
		{
			tweens.Add(t);
			if (runner == null)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				go.hideFlags = HideFlags.HideAndDontSave;
				runner = go.AddComponent<DOTweenRunner>();
			}
		}

		internal static void Remove(Tween t) { tweens.Remove(t); }

		// Advances every playing tween that is not nested in a sequence.
		internal static void Update(float deltaTime, float unscaledDeltaTime)
		{
			foreach (Tween t in tweens.ToArray())
			{
				try { t.Step(deltaTime, unscaledDeltaTime); }
				catch (Exception ex) { Debug.LogException(ex); t.Kill(); }
			}
		}

		public static Sequence Sequence() { return new Sequence(); }

		/// <summary>
		/// Does nothing in this stub, unlike DOTween, which sets how many tweeners and sequences
		/// its pools hold; here every tween is newly made.
		/// </summary>
		public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }

		internal static TweenerCore<T, T, O> Make<T, O>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) where O : struct
		{
			return new TweenerCore<T, T, O>(getter, setter, endValue, duration, lerp, v => v);
		}

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Make<float, FloatOptions>(getter, setter, endValue, duration, Mathf.LerpUnclamped);
		}
		public static TweenerCore<double, double, NoOptions> To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration)
		{
			return Make<double, NoOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		}
		public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return Make<int, NoOptions>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t));
		}
		public static TweenerCore<long, long, NoOptions> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
		{
			return Make<long, NoOptions>(getter, setter, endValue, duration, (a, b, t) => (long)Math.Round(a + (b - a) * (double)t));
		}
		public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			return Make<Vector2, VectorOptions>(getter, setter, endValue, duration, Vector2.LerpUnclamped);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Make<Vector3, VectorOptions>(getter, setter, endValue, duration, Vector3.LerpUnclamped);
		}
		public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Make<Color, ColorOptions>(getter, setter, endValue, duration, Color.LerpUnclamped);
		}
	}

	// The hidden component whose Update drives every tween.
	internal sealed class DOTweenRunner : MonoBehaviour
	{
		/// <summary>
		/// Every top-level tween steps in this Update here, while DOTween can also step a tween in
		/// LateUpdate or FixedUpdate when told to.
		/// </summary>
		void Update() { DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime); }
	}
}
