/*
 * Animates the rank exp gauge. Setup builds an ExpManager from the rank level, current exp and
 * next exp with 0 as the level cap, then draws the start through AddExp(0). Play tweens the gained
 * total from 0 over half a second; each step updates level, gained amount, next exp, percentage
 * and gauge fill, and each level change plays the rank-up sound and a badge. IsEffect is true
 * while any badge is still playing.
 */
namespace MissionEngine.UI
{
	using System;
	using System.Collections;
	using Nordatro;
	using Sound = Nordatro.Sound;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ランクゲージ用
	/// </summary>
	public class RewardExp : MonoBehaviour
	{
		[SerializeField]
		private Prefab rankUpPrefab;
		[SerializeField]
		private RectTransform rankAnchor;
		[SerializeField]
		private Text additionText;
		[SerializeField]
		private Text levelText;
		[SerializeField]
		private Text nextExpText;
		[SerializeField]
		private Text gaugeRateText;
		[SerializeField]
		private Image expGauge;

		private ExpManager expManager;
		private LTDescr tweenAlpha;
		private int level;
		private float exp;
		private int effectCounter;

		/// <summary>
		/// 演出中
		/// </summary>
		public bool IsEffect
		{
			get
			{
				return 0 < this.effectCounter;
			}
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup(ResultRank result)
		{
			// ランクゲージとテキスト
			this.expManager = new ExpManager(result.Level, 0, result.Current, result.NextExp);
			// -1 means nothing drawn yet, so the first AddExp sets the level text without a
			// rank-up.
			this.level = -1;
			this.exp = result.Addition;
			this.AddExp(0f);
		}

		/// <summary>
		/// ゲインゲージ増加アニメーション
		/// </summary>
		public void Play(Action onComplete)
		{
			this.effectCounter = 0;
			LTDescr tween = LeanTween.value(this.gameObject, this.AddExp, 0.0f, this.exp, 0.5f);
			tween.setOnComplete(() =>
				{
					// A final call with the full total, so the texts end on the exact amount.
					this.AddExp(this.exp);
					if (onComplete != null)
					{
						onComplete();
					}
				});
		}

		/// <summary>
		/// ランクゲージ増加
		/// </summary>
		/// <param name="value">Value.</param>
		private void AddExp(float value)
		{
			this.expManager.Addition = (int)value;

			// 初回 or レベルが変わったらレベルテキストを変更
			if (this.level != this.expManager.Level)
			{
				if (this.level != -1)
				{
					this.StartCoroutine(this.LevelUP());
				}

				this.level = this.expManager.Level;
				this.levelText.text = this.expManager.Level.ToString();
			}

			// テキスト更新
			this.additionText.text = this.expManager.Addition.ToString();
			this.nextExpText.text = this.expManager.NextExp.ToString();
			this.gaugeRateText.text = this.expManager.ExpPercent.ToString();
			// Repeat wraps the rate into 0 to just under 1, so the bar restarts each level:
			// AddRate 1.25 fills a quarter, and exactly 1.0 shows empty.
			this.expGauge.fillAmount = Mathf.Repeat(this.expManager.AddRate, 1.0f);
		}

		/// <summary>
		/// レベルアップ演出（リザルト向け）
		/// </summary>
		private IEnumerator LevelUP()
		{
			// Raised before the sound and badge and lowered after Destroy, so IsEffect spans the
			// whole badge.
			this.effectCounter += 1;

			SoundController.PlaySE(Sound.SE.LankUp);

			GameObject obj = this.rankUpPrefab.CloneAsChildren(this.rankAnchor, CloneMode.FollowParent);
			RectTransform trans = obj.transform as RectTransform;
			trans.SetAsLastSibling();
			trans.localScale = Vector3.one;
			// 50 units right and 30 down from the badge's anchor point inside rankAnchor.
			trans.anchoredPosition = new Vector2(50f, -30f);

			Animator anim = obj.GetComponent<Animator>();
			AnimatorStateInfo info;
			// One frame passes before the first read, so the new Animator has started before
			// normalizedTime is checked.
			do
			{
				yield return null;
				info = anim.GetCurrentAnimatorStateInfo(0);
			} while (info.normalizedTime < 1f);

			Destroy(obj);

			this.effectCounter -= 1;
		}
	}
}
