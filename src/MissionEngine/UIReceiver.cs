/*
 * Fades a black mask image to a target alpha, first cancelling any fade still in progress.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MissionEngine
{
	public class UIReceiver : MonoBehaviour
	{
		[SerializeField]
		private Image blackMask;

		private LTDescr tween;

		public bool IsActive
		{
			get
			{
				return gameObject.activeSelf;
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void TweenAlpha(float value, float time, System.Action onComplete = null)
		{
			if (tween != null)
			{
				LeanTween.cancel(tween.uniqueId);
			}

			// If the alpha already matches, onComplete runs at once and no tween starts.
			if (blackMask.color.a == value)
			{
				if (onComplete != null)
				{
					onComplete();
				}
				return;
			}

			// A positive time tweens, for example from 0 to 1 over 0.3 seconds, then runs
			// onComplete. A time of zero or less sets the alpha at once.
			if (0 < time)
			{
				tween = LeanTween.alpha(blackMask, value, time);
				tween.setOnComplete(() =>
				{
					if (onComplete != null)
					{
						onComplete();
					}
					tween = null;
				});
			}
			else
			{
				var color = blackMask.color;
				color.a = value;
				blackMask.color = color;
				if (onComplete != null)
				{
					onComplete();
				}
			}
		}
	}
}
