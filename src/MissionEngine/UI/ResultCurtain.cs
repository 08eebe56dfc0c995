namespace MissionEngine.UI
{
	using System;
	using DG.Tweening;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// リザルト背景用カーテン
	/// </summary>
	public class ResultCurtain : MonoBehaviour
	{
		[SerializeField]
		private Image image;

		private Tween tweenBase;

		/// <summary>
		/// 外部指定・可視状態
		/// </summary>
		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
		}

		/// <summary>
		/// アルファ値変更
		/// </summary>
		/// <param name="value">Value.</param>
		public void TweenAlpha(float value, float time, Action onComplete)
		{
			// 演出の再生状態によって終了処理
			if (this.tweenBase != null)
			{
				// A running fade is killed first so that two fades never change the alpha at the
				// same time.
				this.tweenBase.Kill();
				this.tweenBase = null;
			}

			// アニメーションがあればトゥイーンで時間変更、なければ直次処理
			if (0f < time)
			{
				this.tweenBase = this.image.DOFade(value, time).OnComplete(() =>
					{
						if (onComplete != null)
						{
							onComplete();
						}
					});
				this.tweenBase.Play();
			}
			else
			{
				// With a zero or negative time the alpha is set right away and onComplete is called
				// immediately.
				Color color = this.image.color;
				color.a = value;
				this.image.color = color;
				if (onComplete != null)
				{
					onComplete();
				}
			}
		}
	}
}
