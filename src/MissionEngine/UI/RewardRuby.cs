/*
 * Counts up the ruby reward: Setup stores the gain and the current total and draws them with
 * nothing added, and Play tweens the added part from 0 to the full gain over half a second, then
 * calls onComplete.
 */
namespace MissionEngine.UI
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;


	/// <summary>
	/// ルビー用
	/// </summary>
	public class RewardRuby : MonoBehaviour
	{
		[SerializeField]
		private Text additionLabel;
		[SerializeField]
		private Text currentLabel;

		private LTDescr tweenAlpha;

		private int addition;
		private int current;

		/// <summary>
		/// セットアップ
		/// </summary>
		/// <param name="result">Result.</param>
		public void Setup(ResultRuby result)
		{
			this.addition = result.Addition;
			this.current = result.Current;
			this.AddRuby(0f);
		}

		/// <summary>
		/// ルビーゲイン演出
		/// </summary>
		public void Play(Action onComplete)
		{
			LTDescr rubySD = LeanTween.value(this.gameObject, this.AddRuby, 0.0f, this.addition, 0.5f);
			rubySD.setOnComplete(() =>
				{
					// A final call with the full gain, so the labels end exact.
					this.AddRuby(this.addition);
					if (onComplete != null)
					{
						onComplete();
					}
				});
		}

		/// <summary>
		/// ルビー反映
		/// </summary>
		/// <param name="value">Value.</param>
		private void AddRuby(float value)
		{
			int diff = (int)value;
			// The shown total is current plus the tweened part: current 100, gain 30 and a
			// mid-tween value of 12.7 show 12 and 112.
			int num = this.current + diff;

			this.additionLabel.text = diff.ToString();
			this.currentLabel.text = num.ToString();
		}
	}
}
