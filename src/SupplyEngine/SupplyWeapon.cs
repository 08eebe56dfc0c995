/*
 * Per-weapon toggle on the supply screen. Every frame after LoadFinish, Check derives the button,
 * icon and masks from the weapon's data. A click moves the weapon in or out of the pending supply,
 * charging or refunding its cost against the shared SupplyMaker.nextMp and adding or removing its
 * entries in SupplyMaker's three per-weapon dictionaries, keyed by user weapon id.
 */
using UnityEngine;
using System.Collections.Generic;
using Nordatro;

namespace SupplyEngine
{
	public class SupplyWeapon : MonoBehaviour
	{
		public int userWeaponId;

		// 補給待機状態
		public bool isStandby;

		// MaxMPかどうか
		public bool isFull;

		// 選択ボタン
		public UIButton button;

		// 補給対象ステータスオブジェクト設定
		public GameObject statusObject;

		// MPゲージ
		public GameObject mpGaugeParentObject;
		public GameObject playerMpGaugeObject;

		// 武器情報
		public ClientWeapon weapon;

		// 所持スプライト
		[SerializeField] Sprite btnChecked;
		[SerializeField] Sprite btnEmpty;

		[SerializeField] GameObject blackMask;
		[SerializeField] GameObject whiteMask;

		void Update()
		{
			if(SupplySceneManager.Instance.IsLoadFinish)
			{
				if(weapon != null)
				{
					Check();
				}
			}
		}

		void Check()
		{
			// Branch order sets priority: a queued weapon stays checked first, then full MP, then
			// hunting, then the default selectable state.
			if (isStandby)
			{
				// チェック入れ
				statusObject.GetComponent<UI2DSprite>().sprite2D = btnChecked;
				button.isEnabled = true;
				blackMask.SetActive(false);
				whiteMask.SetActive(true);
			}
			else if (weapon.IsFullMp)
			{
				isFull = weapon.IsFullMp;
				// インアクティブ
				button.isEnabled = false;
				// MaxMPアイコン
				statusObject.GetComponent<UI2DSprite>().sprite2D = btnEmpty;

				isStandby = false;
				blackMask.SetActive(true);
			}
			else if (weapon.IsHunt)
			{
				button.isEnabled = false;
				statusObject.GetComponent<UI2DSprite>().sprite2D = btnEmpty;
				isStandby = false;
				blackMask.SetActive(true);
			}
			else
			{
				// デフォルトステージ
				button.isEnabled = true;
				statusObject.GetComponent<UI2DSprite>().sprite2D = btnEmpty;
				blackMask.SetActive(false);
				whiteMask.SetActive(false);
			}
		}

		/*onClickから呼び出すようの処理
			boolを返してくれる。
		*/
		void OnClick()
		{
			Click();
		}

		public bool Click()
		{
			// Check runs first, so clicking a full or hunting weapon, whose button it disables,
			// returns false and changes nothing.
			Check();
			if (button.isEnabled)
			{
				if (isStandby)
				{
					statusObject.GetComponent<UI2DSprite>().sprite2D = btnEmpty;
					// 補給エンジン：データをリバース
					SupplyReverse();
					isStandby = false;
				}
				else
				{
					statusObject.GetComponent<UI2DSprite>().sprite2D = btnChecked;
					// 補給エンジン：データスライドEnd
					Supply();
					isStandby = true;
				}

				return isStandby;
			}
			return false;
		}

		bool RemainMp()
		{
			// True when nextMp covers the cost; for example nextMp 20 and cost 20 leave 0, which
			// counts as enough.
			var cost = weapon.SupplyCost;
			var fillamout = SupplyMaker.nextMp - cost;
			if (fillamout >= 0)
				return true;
			else
				return false;
		}

		void Supply()
		{
			// 一時ゲージ
			var tempMpGauge = mpGaugeParentObject.transform.FindChild("MpGaugeTemp").GetComponent<UI2DSprite>();

			var cost = weapon.SupplyCost;

			// Example: nextMp 100 and cost 30 leave 70; the 30 is stored by user weapon id so
			// SupplyReverse refunds exactly the amount taken.
			SupplyMaker.nextMp -= cost;
			Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.supplyTargetList[weapon.userWeapon.id] = cost;
			Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.supplytargetGaugeList[weapon.userWeapon.id] = mpGaugeParentObject;
			//一時ゲージの調整
			tempMpGauge.fillAmount = 1;

			Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.supplyWeaponList[weapon.userWeapon.id] = gameObject;

		}

		void SupplyReverse()
		{
			// Uses the cost recorded by Supply rather than recomputing it, then removes all three
			// entries and empties the temporary gauge.
			var cost = Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.supplyTargetList[weapon.userWeapon.id];
			SupplyMaker.nextMp += cost;
			Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.supplyTargetList.Remove(weapon.userWeapon.id);
			Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.supplytargetGaugeList.Remove(weapon.userWeapon.id);
			Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.supplyWeaponList.Remove(weapon.userWeapon.id);

			// 一時ゲージ
			var tempMpGauge = mpGaugeParentObject.transform.FindChild("MpGaugeTemp").GetComponent<UI2DSprite>();
			tempMpGauge.fillAmount = 0;
		}


	}
}
