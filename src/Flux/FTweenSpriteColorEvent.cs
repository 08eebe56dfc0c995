/*
 * Tweens a SpriteRenderer's color during a Flux event. The color at trigger time is saved before
 * base.OnTrigger runs and is restored on stop.
 */
using UnityEngine;

namespace Flux
{
	[FEventAttribute("Sprite/Tween Color")]
	public class FTweenSpriteColorEvent : FTweenEvent<FTweenColor>
	{
		private SpriteRenderer renderer;
		private Color _color;

		protected override void OnTrigger (float timeSinceTrigger)
		{
			renderer = Owner.GetComponent<SpriteRenderer>();
			_color = renderer.color;
			base.OnTrigger(timeSinceTrigger);
		}
		protected override void OnStop ()
		{
			base.OnStop();

			renderer.color = _color;
		}
		/// <summary>
		/// An empty override, so the base SetDefaultValues does not run for this event.
		/// </summary>
		protected override void SetDefaultValues ()
		{
		}
		protected override void ApplyProperty (float t)
		{
			renderer.color = _tween.GetValue(t);
		}
	}
}
