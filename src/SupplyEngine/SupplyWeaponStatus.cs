/*
 * Fills a weapon row's five status sprites from ClientWeapon labels and picks one of two pulsing
 * damage effects, or hides it.
 */
using UnityEngine;
using Menu;

namespace SupplyEngine
{
	public class SupplyWeaponStatus : MonoBehaviour
	{
		[SerializeField]
		UISprite lpStatus;
		[SerializeField]
		UISprite supplyStatus;
		[SerializeField]
		UISprite hpStatus;
		[SerializeField]
		UISprite plasterStatus;
		[SerializeField]
		UISprite labelStatus;
		[SerializeField]
		GameObject damagedEffectObject;

		public void SetupStatus(ClientWeapon weapon)
		{
			SetupSprite(lpStatus, weapon.LpStatusLabel);
			SetupSprite(supplyStatus, weapon.SupplyStatusLabel);
			SetupSprite(hpStatus, weapon.HpStatusLabel);
			SetupSprite(plasterStatus, weapon.DamageStatusLabel);
			SetupSprite(labelStatus, weapon.LabelStatus);

			DamagedEffect(weapon);
		}

		void SetupSprite(UISprite sprite, string value)
		{
			// An empty label hides the sprite; nothing here reactivates it, so a later non-empty
			// value on the same object stays hidden.
			if (value != string.Empty)
			{
				sprite.spriteName = value;
				sprite.MakePixelPerfect();
			}
			else
			{
				sprite.gameObject.SetActive(false);
			}
		}

		void DamagedEffect(ClientWeapon weapon)
		{
			// 修復中でもアタッチされていれば移送からはずれるので、修復中の場合は警告表示しない
			if (weapon.HpWarning && !weapon.IsLost && !weapon.isRepair)
			{
				var et = damagedEffectObject.GetComponent <Menu.DamagedEffect>();
				et.effectCount = 2;
				et.effectSpan = 0.4f;
				et.totalSpan = 1.7f;
				damagedEffectObject.SetActive(true);
			}
			// 危険表示
			else if (weapon.HpDanger && !weapon.isRepair)
			{
				var et = damagedEffectObject.GetComponent <Menu.DamagedEffect>();
				// Danger uses 3, 0.4 and 1 for count, span and total span, against warning's 2,
				// 0.4 and 1.7.
				et.effectCount = 3;
				et.effectSpan = 0.4f;
				et.totalSpan = 1f;
				damagedEffectObject.SetActive(true);
			}
			else
			{
				damagedEffectObject.SetActive(false);
			}
		}
	}
}
