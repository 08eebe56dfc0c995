/*
 * Shows one job's experience gauge. Setup makes it visible, loads the partner image from
 * JobImageId, builds an ExpManager from the job's level, level cap, current exp and next exp, and
 * draws the starting state through AddExp(0). Play tweens the gained amount from 0 to the stored
 * total over half a second through AddExp, which writes the texts and starts a LevelUP coroutine
 * whenever the level changes; IsEffect stays true while any of those badges is still playing, so
 * callers can wait on it.
 */
namespace MissionEngine.UI
{
	using System;
	using System.Collections;
	using Nordatro;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// 仕事ゲージ用
	/// </summary>
	public class ResultJob : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;

		[SerializeField]
		private Text additionText;
		[SerializeField]
		private Text levelText;
		[SerializeField]
		private Text nextExpText;
		[SerializeField]
		private RawImage character;

		private ExpManager expManager;
		private float exp;
		private int level;
		private int effectCounter;

		/// <summary>
		/// 外部指定・可視状態
		/// </summary>
		public bool IsActive
		{
			get
			{
				return this.gameObject.activeSelf;
			}
		}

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
		/// 外部指定・可視状態
		/// </summary>
		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
			this.character.enabled = value;
		}

		public void Setup(ResultPlayer result)
		{
			this.SetActive(true);

			int id = result.JobImageId;

			// 仕事MAXテクスチャ
			this.character.enabled = true;
			this.character.texture = MissionScene.Asset.PartnerStand(id);
			this.character.SetNativeSize();

			// ランク関連
			this.expManager = new ExpManager(result.JobLevel, result.JobMaxLevel, result.JobExpCurrent, result.NextExp);
			// -1 means no level drawn yet, so the first AddExp writes the level text without
			// starting a level-up.
			this.level = -1;
			this.exp = result.JobExpAddition;
			this.AddExp(0f);
		}

		/// <summary>
		/// 演出開始
		/// </summary>
		public IEnumerator ShowExp()
		{
			this.animator.SetBool("IsShow", true);

			while (true)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Show") && 1f <= info.normalizedTime)
				{
					break;
				}

				yield return null;
			}
		}

		/// <summary>
		/// ゲインゲージ増加アニメーション
		/// </summary>
		public void Play(Action onComplete)
		{
			this.effectCounter = 0;

			// LeanTween calls AddExp each frame with a value between 0 and exp; for example exp
			// 250 drives additions from 0 up to 250 over 0.5 seconds.
			LTDescr tween = LeanTween.value(this.gameObject, this.AddExp, 0.0f, this.exp, 0.5f);
			tween.setOnComplete(() => 
				{
					// A final call with the full total, so the texts end on the exact amount
					// whatever the last tweened frame gave.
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
			// Truncates the tweened float; the Level and NextExp read below reflect this addition.
			this.expManager.Addition = (int)value;

			// 初回 or レベルが変わったらレベルテキストを変更
			if (this.level != this.expManager.Level)
			{
				if (this.level != -1)
				{
					this.StartCoroutine(this.LevelUP());
				}

				this.level = this.expManager.Level;
				// For example level 3 with cap 10 shows "3/10".
				this.levelText.text = this.level + "/" + this.expManager.MaxLevel;
			}

			// テキスト更新
			this.additionText.text = this.expManager.Addition.ToString();
			int nextExp = this.expManager.NextExp;
			// -1 hides the next-exp text; this method never shows it again afterwards.
			if (nextExp == -1)
			{
				this.nextExpText.gameObject.SetActive(false);
			}
			else
			{
				this.nextExpText.text = this.expManager.NextExp.ToString();
			}
		}

		/// <summary>
		/// レベルアップ演出（リザルト向け）
		/// </summary>
		private IEnumerator LevelUP()
		{
			// The counter rises before the badge spawns and falls after it is destroyed, so
			// IsEffect covers the whole badge.
			this.effectCounter += 1;

			RectTransform trans = this.transform as RectTransform;

			MissionCharacter character = MissionScene.UIResult.Character;
			IEnumerator show = character.ShowLevelUP(trans.anchoredPosition.x);
			// Steps the badge coroutine by hand, one MoveNext per frame, so this coroutine ends
			// when the badge is gone.
			while (show.MoveNext())
			{
				yield return null;
			}
			this.effectCounter -= 1;
		}
	}
}
