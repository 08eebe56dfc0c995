/*
 * Tweens an NGUI UIWidget's color during a Flux event. The widget is looked up on trigger, and
 * stopping only runs the base stop, so no color is restored here.
 */
using UnityEngine;

namespace Flux
{
  [FEventAttribute("NGUI/Tween Color")]
  public class FTweenWidgetColorEvent : FTweenEvent<FTweenColor>
  {
    private UIWidget widget;
    private Color _color;

    protected override void OnTrigger (float timeSinceTrigger)
    {
      widget = Owner.GetComponent<UIWidget>();
      base.OnTrigger(timeSinceTrigger);
    }
    protected override void OnStop ()
    {
      base.OnStop();
    }
    protected override void ApplyProperty (float t)
    {
      widget.color = _tween.GetValue(t);
    }
  }
}
