/*
 * Tweens a RectTransform's anchoredPosition during a Flux event. On trigger it casts the owner and
 * records its starting position before base.OnTrigger runs. ApplyProperty writes each tweened
 * value, and stopping puts the recorded position back.
 */
using UnityEngine;

namespace Flux
{
	[FEventAttribute("RectTransform/Tween Position")]
	public class FTweenAnchoredPositionEvent : FTweenEvent<FTweenVector3>
	{
		RectTransform _transform;
		Vector3 _startPosition;

		protected override void OnTrigger (float timeSinceTrigger)
		{
			_transform = Owner as RectTransform;
			_startPosition = _transform.anchoredPosition;
			base.OnTrigger(timeSinceTrigger);
		}
		protected override void OnStop ()
		{
			base.OnStop();

			_transform.anchoredPosition = _startPosition;
		}
		protected override void ApplyProperty (float t)
		{
			_transform.anchoredPosition = _tween.GetValue(t);
		}
	}
}
