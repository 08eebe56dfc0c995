/*
 * This is the shop's idle state. On entry it hides every popup and grid, disables drag and the
 * scroll camera, and clears the cached data, assets and load time, so the next open reloads from
 * scratch. Each update it waits for the scene to start loading, then sends the event matching
 * ShopManager.ShopType.
 */
using UnityEngine;
using LegacyNodeCanvas;
using ShopEngine.UI;
using Nordatro;


namespace ShopEngine.Task
{
	public class ActionWait : ShopActionTask
	{
		protected override string info { get { return "Wait"; } }

		protected override void OnExecute()
		{
			ShopManager.UI.SetActive(false);
			ShopManager.UI.CutinRily.SetActive(false);
			ShopManager.UI.PopupConfirm.SetActive(false);
			ShopManager.UI.PopupSuccess.SetActive(false);
			ShopManager.Drag.EnableDrag(false);
			ShopManager.Scroll.EnbaleCamera(false);
			ShopManager.Scroll.ItemGrid.ClearList();
			ShopManager.Scroll.ItemGrid.SetActive(false);
			ShopManager.Scroll.GirlGrid.ClearList();
			ShopManager.Scroll.GirlGrid.SetActive(false);

			ShopManager.Data.Clear();
			ShopManager.Asset.Clear();
			ShopItem.ClearLoadTime();
		}

		protected override void OnUpdate()
		{
			if(ShopManager.Scene.IsLoad)
			{
				// No case sends an event for Photo, so this state never leads straight into the
				// photo shop.
				switch(ShopManager.ShopType)
				{
				case ShopType.Secret: ShopManager.State.SendEvent(SendKey.SecretShop); break;
				case ShopType.Item: ShopManager.State.SendEvent(SendKey.ItemShop); break;
				case ShopType.Medal: ShopManager.State.SendEvent(SendKey.MedalShop); break;
				}
			}
		}
	}
}
