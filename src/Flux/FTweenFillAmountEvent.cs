/*
 * Tweens fillAmount on the owner's NGUI UIBasicSprite during a Flux event. The fill at trigger
 * time is saved before base.OnTrigger runs and is written back when the event is stopped.
 */
using UnityEngine;

namespace Flux
{
  [FEventAttribute("NGUI/Fill Amount")]
  public class FTweenFillAmountEvent : FTweenEvent<FTweenFloat>
  {
    private UIBasicSprite sprite;
    private float _fill;

    protected override void OnTrigger (float timeSinceTrigger)
    {
      sprite = Owner.GetComponent<UIBasicSprite>();
      _fill = sprite.fillAmount;
      base.OnTrigger(timeSinceTrigger);
    }
    protected override void OnStop ()
    {
      base.OnStop();

      sprite.fillAmount = _fill;
    }
    protected override void ApplyProperty (float t)
    {
      sprite.fillAmount = _tween.GetValue(t);
    }
  }
}
