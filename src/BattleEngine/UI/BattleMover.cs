/*
 * Moves and zooms the battle view. FadeAttention slides to a given x with y fixed at 50,
 * optionally scaling. FadeBack returns to (0, 50) at scale 1. Each call kills the running tween
 * without completing it, so an earlier call's onComplete never fires and only the latest callback
 * runs.
 */
using UnityEngine;
using DG.Tweening;

namespace BattleEngine.UI
{
	public class BattleMover : MonoBehaviour
	{
		private Transform _transform;
		private Tween tweenBase;
		
		public Transform Transform { get { return _transform ?? (_transform = transform); }}
		
		public void FadeAttention(float time, float position, System.Action onComplete)
		{
			if(tweenBase != null) { tweenBase.Kill(false); }
			
			// 移動
			Vector3 localPos = new Vector3(position, 50f, 0f);
			tweenBase = Transform.DOLocalMove(localPos, time)
				.OnComplete(
					delegate()
					{
						tweenBase = null;
						onComplete();
					}
				);
		}
		
		public void FadeAttention(float time, float position, float size, System.Action onComplete)
		{
			if(tweenBase != null) { tweenBase.Kill(false); }
			
			// 移動とズーム
			Vector3 localPos = new Vector3(position, 50f, 0f);
			
			Vector3 localScale = Vector3.one * size;
			// z stays 1 so only x and y zoom, e.g. size 1.5 gives (1.5, 1.5, 1).
			localScale.z = 1f;
			
			var sequence = DOTween.Sequence();
			sequence.Append(Transform.DOLocalMove(localPos, time).SetEase(Ease.OutCubic));
			sequence.Join(Transform.DOScale(localScale, time).SetEase(Ease.OutCubic));
			sequence.OnComplete(
				delegate()
				{
					tweenBase = null;
					onComplete();
				}
			);
			tweenBase = sequence;
		}

		public void FadeBack(float time, System.Action onComplete)
		{
			if(tweenBase != null) { tweenBase.Kill(false); }
			
			Vector3 localPos = new Vector3(0f, 50f, 0f);
			Vector3 localScale = Vector3.one;
			
			// A zero time sets position and scale at once and calls onComplete before FadeBack
			// returns. Any killed tween leaves tweenBase set but dead.
			if(time == 0f)
			{
				Transform.localPosition = localPos;
				Transform.localScale = localScale;
				onComplete();
			}
			else
			{
				var sequence = DOTween.Sequence();
				sequence.Append(transform.DOLocalMove(localPos, time));
				sequence.Join(transform.DOScale(localScale, time));
				sequence.OnComplete(
					delegate()
					{
						tweenBase = null;
						onComplete();
					}
				);
				tweenBase = sequence;
			}
		}
	}
}
