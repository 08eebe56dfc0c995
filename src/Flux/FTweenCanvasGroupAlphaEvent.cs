/*
 * Tweens the alpha of the owner's CanvasGroup during a Flux event. The alpha at trigger time is
 * saved before base.OnTrigger runs and is written back when the event is stopped.
 */
using UnityEngine;

namespace Flux
{
  [FEventAttribute("CanvasGroup/Tween Alpha")]
  public class FTweenCanvasGroupAlphaEvent : FTweenEvent<FTweenFloat>
  {
    private CanvasGroup _canvas;
    private float _alpha;
    protected override void OnTrigger (float timeSinceTrigger)
    {
      _canvas = Owner.GetComponent<CanvasGroup>();
      _alpha = _canvas.alpha;
      base.OnTrigger(timeSinceTrigger);
    }
    protected override void OnStop ()
    {
      base.OnStop();

      _canvas.alpha = _alpha;
    }
    protected override void ApplyProperty (float t)
    {
      _canvas.alpha = _tween.GetValue(t);
    }
  }
}
