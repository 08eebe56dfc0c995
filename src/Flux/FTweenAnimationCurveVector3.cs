/*
 * Serializable tween from one Vector3 to another, shaped by an AnimationCurve. Each axis is
 * interpolated separately as start + (end - start) * curve(t).
 */
using System;
using UnityEngine;

namespace Flux
{
  [System.Serializable]
  public class FTweenAnimationCurveVector3
  {
    [SerializeField] protected AnimationCurve	_easeCurve;
    /// <summary>
    /// Only stored and exposed here; any caller that sees it set decides whether to overwrite From
    /// with a live value.
    /// </summary>
    [SerializeField] protected bool				_fromCurrent;
    [SerializeField] protected Vector3			_from;
    [SerializeField] protected Vector3			_to;

    /// <summary>
    /// The constructor leaves _fromCurrent false.
    /// </summary>
    public FTweenAnimationCurveVector3(Vector3 from, Vector3 to, AnimationCurve easyCurve)
    {
      _from = from;
      _to = to;
      _easeCurve = easyCurve;
    }

    public AnimationCurve Animation
    {
      get
      {
        return _easeCurve;
      }
    }

    public bool FromCurrent { get { return _fromCurrent; } }

    public Vector3 From
    {
      get
      {
        return _from;
      }
      set
      {
        _from = value;
      }
    }

    public Vector3 To
    {
      get
      {
        return _to;
      }
    }

    public Vector3 GetValue (float t)
    {
      Vector3 result;
      result.x = Easing(_from.x, _to.x, t);
      result.y = Easing(_from.y, _to.y, t);
      result.z = Easing(_from.z, _to.z, t);

      return result;
    }

    /// <summary>
    /// With start 2, end 10 and a curve value of 0.5 at t, end becomes 8 and the result is 8 * 0.5
    /// + 2 = 6; curve values outside 0..1 overshoot the endpoints.
    /// </summary>
    private float Easing (float start, float end, float t)
    {
      end -= start;

      return end * _easeCurve.Evaluate(t) + start;
    }
  }
}
