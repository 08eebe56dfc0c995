/*
 * Drives the drop animator for one weapon at a time: boolean parameters select the new-arrival,
 * maximum and skip branches, SetWeapon fills textures and the header, and the sound and voice
 * callbacks set end flags the animator can wait on. ResetFlag must run between weapons so flags
 * from the last one do not carry over. Brilliant and element effect objects are created lazily by
 * SetupEffect, shown by the Play methods at the girl image, and hidden by Update after one full
 * play.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace GachaEngine.UI
{
	public class DropAnimator : MonoBehaviour
	{
		[SerializeField]
		Animator animator;
		[SerializeField]
		Image headerLabel;
		[SerializeField]
		RawImage weaponCard;
		[SerializeField]
		RawImage weaponGirl;
		[SerializeField]
		RawImage weaponGirlFlash;
		[SerializeField]
		GameObject karmaObj;
		[SerializeField]
		GameObject karmaPlus;
		[SerializeField]
		Text karmaValue;
		[SerializeField, Space(10)]
		Sprite[] flags;			// 0 new, 1 upper, 2 max

		Animator brilliantEffect = null;
		Animator elementEffect = null;

		/// <summary>
		/// Id of the weapon whose voice PlayGetVoice and StopGetVoice address; 0 after ClearWeapon.
		/// </summary>
		int weaponId = 0;

		/// <summary>
		/// Layer 0 state, polled each frame by the graph actions to follow phases.
		/// </summary>
		public AnimatorStateInfo State
		{
			get { return animator.GetCurrentAnimatorStateInfo(0); }
		}

		public bool IsInTransition
		{
			get { return animator.IsInTransition(0); }
		}

		void Update()
		{
			if (brilliantEffect != null && brilliantEffect.gameObject.activeSelf) {
				var stateInfo = brilliantEffect.GetCurrentAnimatorStateInfo(0);
				// A normalizedTime above 1 means one full cycle has played, so each effect shows
				// once per Play call.
				if (1f < stateInfo.normalizedTime) {
					brilliantEffect.gameObject.SetActive(false);
				}
			}
			if (elementEffect != null && elementEffect.gameObject.activeSelf) {
				var stateInfo = elementEffect.GetCurrentAnimatorStateInfo(0);
				if (1f < stateInfo.normalizedTime) {
					elementEffect.gameObject.SetActive(false);
				}
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void SetNewArrival(bool value)
		{
			animator.SetBool("NewArrival", value);
		}

		public void SetMaximum(bool value)
		{
			animator.SetBool("Maximum", value);
		}

		public void SkipDrop() { animator.SetBool("SkipDrop", true); }
		public void SkipUpper() { animator.SetBool("SkipUpper", true); }
		/// <summary>
		/// Each skip bool stays set until ResetFlag clears it.
		/// </summary>
		public void SkipMax() { animator.SetBool("SkipMax", true); }
		public void SkipNew() { animator.SetBool("SkipNew", true); }

		public void LightingOn() { animator.SetBool("Lighting", true); }
		public void LightingOff() { animator.SetBool("Lighting", false); }

		public void ResetFlag()
		{
			animator.SetBool("SkipDrop", false);
			animator.SetBool("SkipUpper", false);
			animator.SetBool("SkipMax", false);
			animator.SetBool("SkipNew", false);
			animator.SetBool("VoiceEnd", false);
			animator.SetBool("Lighting", false);
			animator.SetBool("SoundEnd", false);
		}

		public void Play(string name)
		{
			animator.Play(name);
		}

		public void ClearWeapon()
		{
			if (weaponCard.texture != null) {
				AssetLoad.Unloader.Texture(weaponCard.texture);
				weaponCard.texture = null;
			}
			// The flash image shares the girl texture, so one unload covers both.
			if (weaponGirl.texture != null || weaponGirlFlash.texture != null) {
				AssetLoad.Unloader.Texture(weaponGirl.texture);
				weaponGirl.texture = null;
				weaponGirlFlash.texture = null;
			}
			weaponId = 0;
		}

		public void SetWeapon(int id, bool isNew, int karma, Texture2D card, Texture2D girl)
		{
			weaponId = id;
			weaponCard.texture = card;
			weaponCard.SetNativeSize();
			weaponGirl.texture = girl;
			weaponGirl.SetNativeSize();
			weaponGirlFlash.texture = girl;
			weaponGirlFlash.SetNativeSize();

			// Zero karma shows flags[2] and hides the karma box; otherwise the value is shown with
			// flags[0] and no plus object for a new weapon, or flags[1] and the plus object for an
			// owned one, so karma 5 on an owned weapon shows 5 under flags[1].
			if (karma == 0) {
				headerLabel.sprite = flags[2];
				karmaObj.SetActive(false);
			} else {
				karmaObj.SetActive(true);
				karmaValue.text = karma.ToString();
				if (isNew) {
					headerLabel.sprite = flags[0];
					karmaPlus.SetActive(false);
				} else {
					headerLabel.sprite = flags[1];
					karmaPlus.SetActive(true);
				}
			}
			headerLabel.SetNativeSize();
		}

		public void PlayGetSE()
		{
			if (animator.GetBool("NewArrival")) {
				// Both branches set SoundEnd when the sound ends; only the sound id depends on
				// NewArrival.
				Action<ISoundPlayer> endedHandler = (_) => { animator.SetBool("SoundEnd", true); };
				SoundController.PlaySE(202, null, endedHandler);
			} else {
				Action<ISoundPlayer> endedHandler = (_) => { animator.SetBool("SoundEnd", true); };
				SoundController.PlaySE(201, null, endedHandler);
			}
		}

		public void StopGetSE()
		{
			SoundController.StopSE();
		}

		public void PlayGetVoice()
		{
			var voiceId = 3;
			Action<ISoundPlayer> playStoppedHandler = (_) => { animator.SetBool("VoiceEnd", true); };
			WeaponVoice.Play(weaponId, voiceId, true, 0, null, playStoppedHandler);
		}

		public void StopGetVoice()
		{
			WeaponVoice.Stop(weaponId);
		}

		public IEnumerator SetupEffect(int elementId)
		{
			DrawGacha draw = DrawGacha.Instance;
			GameObject obj = null;

			// The brilliant effect is loaded once and kept across weapons; the element effect is
			// rebuilt only when the element changes.
			if (brilliantEffect == null) {
				var load = draw.LoadBrilliantAsset();
				while (load.MoveNext()) { yield return null; }
				obj = draw.BrilliantAsset.LoadObject("effect_l");
				obj = Instantiate(obj);
				obj.name = "EffectBrilliant";
				obj.transform.SetParent(transform);
				obj.transform.localScale = Vector3.one * 2;
				obj.SetActive(false);
				var renderer = obj.GetComponent<SpriteRenderer>();
				renderer.sortingLayerName = "UI";
				// Sorting order 11 over the element effect's 9 draws the brilliant effect on top
				// of it in the UI layer.
				renderer.sortingOrder = 11;
				brilliantEffect = obj.GetComponent<Animator>();
			}

			string objName = "EffectElement" + elementId;
			// The element id is carried in the object name, so a switch from element 3 to 5 fails
			// the match, destroys the old object and loads the new element.
			if (elementEffect != null && elementEffect.gameObject.name != objName) {
				Destroy(elementEffect.gameObject);
				elementEffect = null;
			}

			if (elementEffect == null) {
				var load = draw.LoadElementAsset(elementId);
				while (load.MoveNext()) { yield return null; }
				obj = draw.ElementAsset.LoadObject("effect_m");
				obj = Instantiate(obj);
				obj.name = objName;
				obj.transform.SetParent(transform);
				obj.transform.localScale = Vector3.one * 9;
				obj.SetActive(false);
				var renderer = obj.GetComponent<SpriteRenderer>();
				renderer.sortingLayerName = "UI";
				renderer.sortingOrder = 9;
				elementEffect = obj.GetComponent<Animator>();
			}
		}

		public void ClearEffect()
		{
			if (brilliantEffect != null) {
				Destroy(brilliantEffect.gameObject);
			}
			if (elementEffect != null) {
				Destroy(elementEffect.gameObject);
			}
		}

		public void PlayBrilliantEffect()
		{
			if (brilliantEffect != null) {
				brilliantEffect.gameObject.SetActive(true);
				brilliantEffect.transform.position = weaponGirl.transform.position;
			}
		}

		public void PlayElementEffect()
		{
			if (elementEffect != null) {
				elementEffect.gameObject.SetActive(true);
				elementEffect.transform.position = weaponGirl.transform.position;
			}
		}
	}
}
