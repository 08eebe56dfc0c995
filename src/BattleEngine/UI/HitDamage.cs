using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace BattleEngine.UI
{
	/// <summary>
	/// 連続ヒット数と合計ダメージ (counted up by Enemy on each hit, cleared when the player waits,
	/// faded out when an attack starts).
	/// </summary>
	public class HitDamage : MonoBehaviour
	{
		[SerializeField] CanvasGroup group;
		[SerializeField] Text hitCount;
		[SerializeField] Text damageTotal;

		private int hits;
		private int damage;
		private Tween fadeTween;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Reset()
		{
			KillFade();
			hits = 0;
			damage = 0;
			hitCount.text = hits.ToString();
			damageTotal.text = damage.ToString();
			group.alpha = 0f;
		}

		public void AddDamage(int value)
		{
			KillFade();
			damage += value;
			damageTotal.text = damage.ToString();
			group.alpha = 1f;
		}

		public void HitCountUP()
		{
			KillFade();
			hits += 1;
			hitCount.text = hits.ToString();
			group.alpha = 1f;
		}

		/// <summary>
		/// Fades the counter out over the given seconds (0: at once); the counts stay until Reset.
		/// </summary>
		public void FadeOut(float duration)
		{
			KillFade();
			if (duration <= 0f)
			{
				group.alpha = 0f;
				return;
			}
			fadeTween = group.DOFade(0f, duration).OnComplete(() => fadeTween = null);
		}

		private void KillFade()
		{
			if (fadeTween != null)
			{
				fadeTween.Kill(false);
				fadeTween = null;
			}
		}
	}
}
