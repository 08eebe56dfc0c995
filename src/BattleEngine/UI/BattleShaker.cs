/*
 * Shakes this RectTransform for 0.4s, and a new shake stops the previous one first. Stop kills
 * with complete true, which jumps the shake to its end and runs its OnComplete.
 */
using UnityEngine;
using DG.Tweening;

namespace BattleEngine.UI
{
	public class BattleShaker : MonoBehaviour
	{
		private RectTransform _transform;
		private Tween tweenShake;
		public bool IsPlaying { get { return tweenShake != null && tweenShake.IsPlaying(); }}
		public void Shake()
		{
			if(_transform == null)
			{
				_transform = transform as RectTransform;
			}
			
			Stop();
			tweenShake = _transform.DOShakePosition(0.4f, 8f, 30, 90)
				.OnComplete(
					delegate()
					{
						tweenShake = null;
					}
				);
		}
		
		public void Stop()
		{
			if(tweenShake != null)
			{
				tweenShake.Kill(true);
				tweenShake = null;
			}
		}
	}
}
