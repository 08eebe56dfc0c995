/*
 * Tweens the color of the owner's RawImage during a Flux event. The color at trigger time is saved
 * before base.OnTrigger runs and is restored on stop.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Flux
{
	[FEventAttribute("RawImage/Tween Color")]
	public class FTweenRawImageColorEvent : FTweenEvent<FTweenColor>
	{
		private RawImage _image;
		private Color _color;

		protected override void OnTrigger (float timeSinceTrigger)
		{
			_image = Owner.GetComponent<RawImage>();
			_color = _image.color;
			base.OnTrigger(timeSinceTrigger);
		}
		protected override void OnStop ()
		{
			base.OnStop();

			_image.color = _color;
		}
		protected override void ApplyProperty (float t)
		{
			_image.color = _tween.GetValue(t);
		}
	}
}
