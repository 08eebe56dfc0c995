/*
 * Shows one weapon's face, rarity, name, level and MP, and animates its MP bar. Setup fills
 * everything and empties the bar while saving the target rate. UpdateMP, run as a coroutine
 * afterward, tweens the bar from its current fill to that rate over half a second and ends when
 * the tween completes.
 */
using Model;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace MissionEngine.UI
{
	public class WeaponStatus : MonoBehaviour
	{
		[SerializeField]
		private RawImage faceImage;
		[SerializeField]
		private Image rarity;
		[SerializeField]
		private Image mpBar;
		[SerializeField]
		private Text weaponName;
		[SerializeField]
		private Text levelText;
		[SerializeField]
		private Text mpText;

		private float mpRate;

		public bool IsActive
		{
			get
			{
				return gameObject.activeSelf;
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Setup(UserWeapon userWeapon)
		{
			SetActive(true);

			Texture2D texture;
			// Broken weapons use the damaged image instead of the standing one.
			if (userWeapon.IsBreak())
			{
				texture = MissionScene.Asset.WeaponDamageM1(userWeapon.weapon_id);
			}
			else
			{
				texture = MissionScene.Asset.WeaponStandM1(userWeapon.weapon_id);
			}

			faceImage.texture = texture;
			faceImage.SetNativeSize();
			rarity.sprite = Nordatro.UI.IconAtlas.RarityIcon(userWeapon.weapon.rarity_code);
			rarity.SetNativeSize();
			mpRate = userWeapon.MpRate();
			weaponName.text = userWeapon.weapon.name;
			levelText.text = userWeapon.level.ToString();
			mpText.text = userWeapon.mp + "/" + userWeapon.max_mp;
			// The bar starts empty, so a following UpdateMP animates it up from zero to the saved
			// rate.
			mpBar.fillAmount = 0;
		}

		public IEnumerator UpdateMP()
		{
			bool isTween = true;
			var tween = LeanTween.value(gameObject, x => mpBar.fillAmount = x
				, mpBar.fillAmount
				, mpRate
				, 0.5f);
			tween.setOnComplete(() => isTween = false);

			while (isTween)
				yield return null;
		}
	}
}
