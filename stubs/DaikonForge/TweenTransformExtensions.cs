// Replacement for the DaikonForge Tween plug-in: the Transform tweens that the game calls.
using UnityEngine;

namespace DaikonForge.Tween
{
	public static class TweenTransformExtensions
	{
		// Moves the transform along the spline as the tween runs from 0 to 1 (the game never turns it to face the path).
		public static Tween<float> TweenPath(this Transform transform, Spline path, bool orientToPath = true)
		{
			return Tween<float>.Obtain()
				.SetStartValue(0f)
				.SetEndValue(1f)
				.SetDuration(1f)
				.OnExecute(t => transform.position = path.GetPosition(t));
		}
	}
}
