/*
 * Drives a sprite's fill amount, either set at once or tweened with DOTween, where values above 1
 * wrap so the bar can refill many times. Value and TweenValue both store the target in finalAmount
 * and write through SetClampVlaue or SetRepeatVlaue. Those setters keep tweenAmount as the start
 * of the next tween. A new value cancels the running tween first. Callbacks from SetOnComplete and
 * SetOnUpdate are cleared when a tween completes, so they must be set again for each TweenValue.
 */
using System;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

namespace BattleEngine
{
	/// <summary>
	/// >1で増えるゲージ
	/// </summary>
	public class ProgressGauge : MonoBehaviour
	{
		public UISprite sprite;
		public AnimationCurve curve;
		
		Tween tween = null;
		Action onComplete = null;
		Action<float> onUpdate = null;
		
		private float finalAmount = 0f;
		private float tweenAmount = 0f;
		
		// 値
		public float Value { get { return sprite.fillAmount; } set { Cancel(); finalAmount = value; SetRepeatVlaue(finalAmount); }}
		// 時間指定
		public void TweenSafeValue(float value, float time) { TweenValue(Mathf.Clamp01(value), time); }
		public void TweenValue(float value, float time) { TweenValue(value, time, false); }
		public void TweenValue(float value, float time, bool isRepeat)
		{
			// A target that falls in the same whole percent as the current one is skipped, e.g.
			// 0.503 and 0.508 both give 50.
			if(finalAmount == value) { return; }
			if(Percentage(value) == Percentage(finalAmount)) { return; }
			
			Cancel();
			finalAmount = value;
			DOSetter<float> setter = new DOSetter<float>(delegate(float amount)
			{
				if(isRepeat) { SetRepeatVlaue(amount); }
				else { SetClampVlaue(amount); }
				
				// 変更時
				OnUpdate(amount);
			});
			// The tween starts from tweenAmount, the last raw value written, not from the wrapped
			// fill shown on the sprite.
			tween = DOTween.To(delegate() { return tweenAmount; }, setter, finalAmount, time);
			tween.OnComplete(OnComplete);
			// A custom ease is used only when the curve has keys.
			if(curve != null && 0 < curve.keys.Length) { tween.SetEase(curve); }
		}
		private void SetClampVlaue(float amount)
		{
			tweenAmount = amount;
			sprite.fillAmount = tweenAmount;
		}
		private void SetRepeatVlaue(float amount)
		{
			tweenAmount = amount;
			sprite.fillAmount = AmountRepeat(tweenAmount);
		}
		private float AmountRepeat(float amount)
		{
			float amountRepeat = Mathf.Repeat(tweenAmount, 1f); // -2(1) / -1(0) / 0(0) / 1(1) / 2(0) / 3(1) / 4(0) ...
			// A positive whole amount shows as a full bar instead of an empty one, e.g. 2 gives
			// Repeat 0, which is raised to 1.
			if(amountRepeat == 0f && 0f < amount) { amountRepeat = 1f; }	// 0(1) / 1(1) / 2(1) ...
			return amountRepeat;
		}
		/// <summary>
		/// Truncates to whole percent, e.g. 0.456 gives 45.
		/// </summary>
		private int Percentage(float rate) { return Mathf.FloorToInt((rate / 1f) * 100); }
		// 完了イベント
		public void SetOnComplete(Action onComplete) { this.onComplete = onComplete; }
		private void OnComplete()
		{
			if(onComplete != null) { onComplete(); }
			
			onUpdate = null;
			onComplete = null;
			tween = null;
		}
		// 更新イベント
		public void SetOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; }
		private void OnUpdate(float value)
		{
			if(onUpdate != null) { onUpdate(value); }
		}
		// ポーズ
		public void Pause()
		{
			if(tween != null) { tween.Pause(); }
		}
		// Pause状態からの再開はできないので該当インスタンス削除
		public void Cancel()
		{
			// Kill(false) stops the tween without completing it, so OnComplete does not run and
			// any callbacks stay set.
			if(tween != null)
			{
				tween.Kill(false);
				tween = null;
			}
		}
		// 動作中
		public bool IsTweening()
		{
			return tween != null ? tween.IsPlaying() : false;
		}
	}
}
