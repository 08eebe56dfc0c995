/*
 * Cut-in shown after the bar effect. Setup assigns its sprites from the login bonus atlas, so
 * LoadParts must have finished. ActionEffect polls its Animator.
 */
using UnityEngine;
using DG.Tweening;
using Nordatro;

namespace LoginBonus.UI
{
	public class WorkCutin : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] UnityEngine.UI.Image successLabel, ridyImage, balloonImage;
		public Animator Animator	{get {return animator;}}

		//------------------------

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		//------------------------

		public void Setup()
		{
			var asset = LoginBonusManager.Asset;
			successLabel.sprite = asset.GetSprite("text_success");
			successLabel.SetNativeSize();
			ridyImage.sprite = asset.GetSprite("chara_ridy_on_mochi");
			ridyImage.SetNativeSize();
			// The balloon keeps its layout size because SetNativeSize is not called on it.
			balloonImage.sprite = asset.GetSprite("frame_serif_job_pattern");
		}
	}
}
