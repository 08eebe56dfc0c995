/*
 * Tweens the alpha of the owner's NGUI UIWidget during a Flux event. The alpha at trigger time is
 * saved before base.OnTrigger runs and is restored when stopped. After each write the widget's
 * Update is called directly.
 */
using UnityEngine;

namespace Flux
{
  [FEventAttribute("NGUI/Tween Alpha")]
  public class FTweenWidgetAlphaEvent : FTweenEvent<FTweenFloat>
  {
    private UIWidget widget;
    private float _alpha;

    protected override void OnTrigger (float timeSinceTrigger)
    {
      widget = Owner.GetComponent<UIWidget>();
      _alpha = widget.alpha;
      base.OnTrigger(timeSinceTrigger);
    }
    protected override void OnStop ()
    {
      base.OnStop();

      widget.alpha = _alpha;
    }
    protected override void ApplyProperty (float t)
    {
      widget.alpha = _tween.GetValue(t);
      widget.Update();
    }
  }
}
