// Replacement for the DOTween plug-in: the DO... shortcuts that tween a component's property.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static TweenerCore<T, T, O> On<T, O>(TweenerCore<T, T, O> t, object target) where O : struct { t.target = target; return t; }

		static TweenerCore<float, float, FloatOptions> F(object target, DOGetter<float> g, DOSetter<float> s, float end, float duration)
		{
			return On(DOTween.To(g, s, end, duration), target);
		}
		static TweenerCore<Vector3, Vector3, VectorOptions> V3(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float duration)
		{
			return On(DOTween.To(g, s, end, duration), target);
		}
		static TweenerCore<Color, Color, ColorOptions> C(object target, DOGetter<Color> g, DOSetter<Color> s, Color end, float duration)
		{
			return On(DOTween.To(g, s, end, duration), target);
		}
		static Color WithAlpha(Color c, float a) { c.a = a; return c; }

		// ---- Transform ----
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			// snapping is ignored here and in every shortcut below that takes it, unlike DOTween,
			// which rounds the tweened values to whole numbers when it is true.
			return V3(target, () => target.position, v => target.position = v, endValue, duration);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
		}
		public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return F(target, () => target.localPosition.x, v => { Vector3 p = target.localPosition; p.x = v; target.localPosition = p; }, endValue, duration);
		}
		public static TweenerCore<float, float, FloatOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return F(target, () => target.localPosition.y, v => { Vector3 p = target.localPosition; p.y = v; target.localPosition = p; }, endValue, duration);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}
		public static TweenerCore<float, float, FloatOptions> DOScaleY(this Transform target, float endValue, float duration)
		{
			return F(target, () => target.localScale.y, v => { Vector3 s = target.localScale; s.y = v; target.localScale = s; }, endValue, duration);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			var t = V3(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration);
			// Only Fast gets its own handling; WorldAxisAdd and LocalAxisAdd still treat endValue
			// as absolute Euler angles here, unlike DOTween, which adds them to the current
			// rotation around world or local axes.
			if (mode == RotateMode.Fast)
				t.afterStartup = () =>
				{
					// Takes the short way round on each axis.
					Vector3 s = t.startValue, e = endValue;
					t.endValue = new Vector3(s.x + Delta(s.x, e.x), s.y + Delta(s.y, e.y), s.z + Delta(s.z, e.z));
				};
			return t;
		}
		static float Delta(float from, float to) { float d = ((to - from) % 360f + 540f) % 360f - 180f; return d; }

		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			return target.DOShakePosition(duration, new Vector3(strength, strength, 0f), vibrato, randomness, snapping, fadeOut);
		}
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			// Progress 0..1 drives an offset that swings vibrato times a second and dies down to rest.
			Vector3 origin = Vector3.zero;
			// randomness is ignored and the offset follows fixed sine waves, unlike DOTween, which
			// shakes in random directions.
			var t = F(target, () => 0f, p =>
			{
				float k = fadeOut ? 1f - p : (p >= 1f ? 0f : 1f);
				float w = p * duration * vibrato * 2f * (float)Math.PI;
				target.localPosition = new Vector3(origin.x + strength.x * k * (float)Math.Sin(w),
					origin.y + strength.y * k * (float)Math.Sin(w * 1.3f + 1f), origin.z + strength.z * k * (float)Math.Sin(w * 0.7f + 2f));
			}, 1f, duration);
			t.afterStartup = () => origin = target.localPosition;
			t.ease = Ease.Linear;
			return t;
		}

		// ---- RectTransform ----
		public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return On(DOTween.To(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration), target);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return V3(target, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue, duration);
		}

		// ---- UI and renderers ----
		public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
		{
			return C(target, () => target.color, v => target.color = v, endValue, duration);
		}
		public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
		{
			// Only the alpha moves; the other channels stay as they are at each step.
			return C(target, () => target.color, v => target.color = WithAlpha(target.color, v.a), WithAlpha(target.color, endValue), duration);
		}
		public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return F(target, () => target.alpha, v => target.alpha = v, endValue, duration);
		}
		public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float endValue, float duration)
		{
			return F(target, () => target.volume, v => target.volume = v, endValue, duration);
		}
		public static TweenerCore<Vector2, Vector2, VectorOptions> DOPreferredSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
		{
			return On(DOTween.To(() => new Vector2(target.preferredWidth, target.preferredHeight),
				v => { target.preferredWidth = v.x; target.preferredHeight = v.y; }, endValue, duration), target);
		}
	}
}
