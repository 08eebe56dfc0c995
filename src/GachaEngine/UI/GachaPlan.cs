/*
 * Plan-choice panel. Setup loads the frame and four button sprites from the scene's gacha menu
 * assets by name. Each Select method passes its matching single plan type to the shared DrawGacha
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class GachaPlan : GachaSwitch
	{
		[SerializeField]
		private Image menuFlame;

		[SerializeField]
		private Image destroyButton;

		[SerializeField]
		private Image swordButton;

		[SerializeField]
		private Image magicButton;

		[SerializeField]
		private Image balanceButton;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void Setup()
		{
			// Until Setup runs, the images keep whatever sprites the prefab had.
			this.menuFlame.sprite = GachaScene.Asset.GachaMenu("bg_gachamenu");
			this.destroyButton.sprite = GachaScene.Asset.GachaMenu("btn_gachamenu_destroy");
			this.swordButton.sprite = GachaScene.Asset.GachaMenu("btn_gachamenu_sword");
			this.magicButton.sprite = GachaScene.Asset.GachaMenu("btn_gachamenu_magic");
			this.balanceButton.sprite = GachaScene.Asset.GachaMenu("btn_gachamenu_balance");
		}

		public void SelectDestroy()
		{
			DrawGacha.Instance.SelectPlan(GachaPlanType.SingleDestroy);
		}

		public void SelectSword()
		{
			DrawGacha.Instance.SelectPlan(GachaPlanType.SingleSword);
		}

		public void SelectMagic()
		{
			DrawGacha.Instance.SelectPlan(GachaPlanType.SingleMagic);
		}

		public void SelectBalance()
		{
			DrawGacha.Instance.SelectPlan(GachaPlanType.SingleBalance);
		}
	}
}
