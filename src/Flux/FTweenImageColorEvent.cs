/*
 * Tweens the color of the owner's UI Image during a Flux event. The color at trigger time is saved
 * before base.OnTrigger runs and is restored when the event is stopped.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Flux
{
  [FEventAttribute("Image/Tween Color")]
  public class FTweenImageColorEvent : FTweenEvent<FTweenColor>
  {
    private Image _image;
    private Color _color;

    protected override void OnTrigger (float timeSinceTrigger)
    {
      _image = Owner.GetComponent<Image>();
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
