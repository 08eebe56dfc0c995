/*
 * State action that replaces the age-confirmation panel with the minor-confirmation panel in the
 * shop UI.
 */
using UnityEngine;


namespace PurchaseEngine
{
	public class PurchaseMinorConfirmAction : PurchaseActionTask {

		protected override string info {
			get {
				return "MinorConfirm";
			}
		}

		protected override void OnExecute()
		{
			DiamondShopScene.UI.Confirm.Age.SetActive(false);
			DiamondShopScene.UI.Confirm.Minor.SetActive(true);
		}
	}
}
