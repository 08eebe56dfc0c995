/*
 * Plays the scripted presentation before the bonus popup, as a coroutine the caller steps each
 * frame. PlayPresent fills the messages and images from the stored bonus and the loaded assets. It
 * then moves through the animator layers in a fixed order: Call with the first message, Question,
 * Presenter with the second message and Exclamation, and finally Present on the Ridy and Presenter
 * layers. Touches arrive through OnReceiver and set isTouch. Inside each wait, a touch skips to
 * the end of the current animation or text, and at two points the sequence stops until a touch.
 * PlayPresent enables the receiver at the start and disables it at the end.
 */
using System.Collections;
using DG.Tweening;
using Nordatro;
using UnityEngine;
using UnityEngine.UI;
using Sound = Nordatro.Sound;

namespace Present.UI
{
	public class Stage : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] GameObject receiver;
		[SerializeField] RawImage background;
		[SerializeField] RawImage ridyImage;
		[SerializeField] RawImage presenterImage;
		[SerializeField] Text message1;
		[SerializeField] Text message2;
		[SerializeField] LimitVisibleCharacters limitMessage1;
		[SerializeField] LimitVisibleCharacters limitMessage2;

		bool isTouch;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void EnableReceiver(bool value)
		{
			receiver.SetActive(value);
		}

		public IEnumerator PlayPresent()
		{
			EnableReceiver(true);

			var bonus = PresentManager.Data.Bonus;

			message1.text = bonus.character_message1;
			message2.text = bonus.character_message2;

			// Both messages start fully hidden and are revealed by the tweens below.
			limitMessage1.visibleCharacterCount = 0;
			limitMessage2.visibleCharacterCount = 0;

			background.texture = PresentManager.Asset.Background;
			background.SetNativeSize();

			ridyImage.texture = PresentManager.Asset.CharacterRidy;
			ridyImage.SetNativeSize();

			presenterImage.texture = PresentManager.Asset.CharacterPresenter;
			presenterImage.SetNativeSize();

			// Layer indices are looked up by name so that the Play calls can target each layer
			// separately.
			int callLayer = animator.GetLayerIndex("Call");
			int questionLayer = animator.GetLayerIndex("Question");
			int exclamationLayer = animator.GetLayerIndex("Exclamation");
			int ridyLayer = animator.GetLayerIndex("Ridy");
			int presenterLayer = animator.GetLayerIndex("Presenter");

			isTouch = false;
			AnimatorStateInfo info;
			do
			{
				if (isTouch)
				{
					// Playing at normalized time 1 jumps the state to its end, so a touch skips
					// the rest of the animation.
					animator.Play("Show", callLayer, 1f);
				}
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo(callLayer);
			} while (!info.IsName("Show") || info.normalizedTime < 0f);

			// Reveals the message one character at a time at 25 characters per second; for a
			// 50-character message, the duration is 50 / 25 = 2 seconds.
			var tween = DOTween.To(() => 0, val => limitMessage1.visibleCharacterCount = val, message1.text.Length, message1.text.Length / 25.0f)
				.SetEase(Ease.Linear);
			do
			{
				if (isTouch)
				{
					// Kill with true completes the tween first, so the whole message is shown at
					// once.
					tween.Kill(true);
				}
				yield return null;
			} while (tween.IsPlaying());

			animator.Play("Wait", callLayer);
			animator.Play("Show", questionLayer);
			do
			{
				if (isTouch)
				{
					animator.Play("Show", questionLayer, 1f);
				}
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo(questionLayer);
			} while (!info.IsName("Show") || info.normalizedTime < 0f);

			// Cleared so that a touch used for an earlier skip does not count as the one this wait
			// needs.
			isTouch = false;
			while (!isTouch) { yield return null; }

			animator.Play("Hide", callLayer);
			animator.Play("Hide", questionLayer);
			isTouch = false;

			animator.Play("Show", presenterLayer);
			do
			{
				if (isTouch)
				{
					animator.Play("Wait", presenterLayer, 1f);
				}
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo(presenterLayer);
			} while (!info.IsName("Wait"));

			// The second message starts revealing while the exclamation animation plays; its skip
			// loop runs after that animation ends.
			tween = DOTween.To(() => 0, val => limitMessage2.visibleCharacterCount = val, message2.text.Length, message2.text.Length / 25.0f)
				.SetEase(Ease.Linear);

			animator.Play("Wait", ridyLayer);
			animator.Play("Show", exclamationLayer);
			do
			{
				if (isTouch)
				{
					animator.Play("Show", exclamationLayer, 1f);
				}
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo(exclamationLayer);
			} while (!info.IsName("Show") || info.normalizedTime < 1f);

			do
			{
				if (isTouch)
				{
					tween.Kill(true);
				}
				yield return null;
			} while (tween.IsPlaying());

			isTouch = false;
			while (!isTouch) { yield return null; }

			animator.Play("Hide", exclamationLayer);
			animator.Play("Present", ridyLayer);
			animator.Play("Present", presenterLayer);
			isTouch = false;

			do
			{
				if (isTouch)
				{
					animator.Play("Present", ridyLayer, 1f);
				}
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo(ridyLayer);
			} while (!info.IsName("Present") || info.normalizedTime < 1f);

			EnableReceiver(false);
		}

		// 外部から呼ぶ
		public void OnReceiver() { isTouch = true; }

		// 外部から呼ぶ、アニメーションイベント呼ぶ
		public void PlayQuestionSE() { SoundController.PlaySE(Sound.SE.PopupIn); }
		public void PlayExclamationSE() { SoundController.PlaySE(Sound.SE.MakenAcquisition); }
		public void PlayPresentSE() { SoundController.PlaySE(Sound.SE.PopupIn); }
		public void PlayHeartSE() { SoundController.PlaySE(Sound.SE.FallinLove); }
	}
}
