/*
 * State action that replaces the minor-confirmation panel with the Without confirmation panel.
 */
using UnityEngine;


namespace PurchaseEngine
{
	public class PurchaseWithoutPermissionAction : PurchaseActionTask {

		protected override string info {
			get {
				return "WithoutPermission";
			}
		}

		protected override void OnExecute()
		{
			DiamondShopScene.UI.Confirm.Minor.SetActive(false);
			DiamondShopScene.UI.Confirm.Without.SetActive(true);
		}
	}
}
