/*
 * Moves the owner's localPosition along a curve-shaped tween. Trigger saves the start position,
 * makes it the tween's From when FromCurrent is set, and applies the first step at once. Finish
 * snaps to the end value and stop restores the saved start.
 */
using UnityEngine;

namespace Flux
{
  [FEventAttribute("Transform/Tween EaseCurve Position")]
  public class FTweenEaseCurvePositionEvent : FEvent
  {
    private Vector3 _startPosition;
    [SerializeField] private FTweenAnimationCurveVector3 _tween;

    protected override void OnTrigger (float timeSinceTrigger)
    {
      _startPosition = Owner.localPosition;

      if (_tween.FromCurrent)
      {
        _tween.From = _startPosition;
      }

      OnUpdateEvent(timeSinceTrigger);
    }
    protected override void OnStop ()
    {
      base.OnStop();
      Owner.localPosition = _startPosition;
    }

    protected override void OnUpdateEvent(float timeSinceTrigger)
    {
      // Elapsed time is divided by the event length; for example, 0.5 s into a 2 s event gives t =
      // 0.25.
      float t = timeSinceTrigger/LengthTime;
      ApplyProperty(t);
    }
    protected override void OnFinish ()
    {
      ApplyProperty(1f);
    }

    protected void ApplyProperty (float t)
    {

      Owner.localPosition = _tween.GetValue(t);
    }
  }
}
