/*
 * State action that replaces the minor-confirmation panel with the age-confirmation panel in the
 * shop UI.
 */
using UnityEngine;


namespace PurchaseEngine
{
	public class PurchaseAgeConfirmAction : PurchaseActionTask {

		protected override string info {
			get {
				return "AgeConfirm";
			}
		}

		protected override void OnExecute()
		{
			DiamondShopScene.UI.Confirm.Minor.SetActive(false);
			DiamondShopScene.UI.Confirm.Age.SetActive(true);
		}
	}
}
