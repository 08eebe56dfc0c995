/*
 * Builds the weapon list for the selected item. It enables the camera scroll receiver, asks
 * ItemListMaker for the weapons matching that item's targetRarity, and then enables the receiver.
 */
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	[NodeCanvas.Category("ItemList")]
	public class ItemListWeaponMakeAction : NodeCanvas.ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.CameraScrollReceiverEnable(true);
			
			// ウィンドウを生成・表示
			SingletonMonoBehaviour<ItemListMaker>.Instance.MakeWeaponsRarity(ItemData.GetItem(SingletonMonoBehaviour<ItemListMaker>.Instance.selectedItemId).targetRarity, () => Cancel());
			
			SingletonMonoBehaviour<ItemListMaker>.Instance.ReceiverEnable(true);
		}
		
		protected override void OnUpdate() {}
		protected override void OnStop() {}
		
		/// <summary>
		/// Callback given to MakeWeaponsRarity; it sends the Top key to the item-list scene
		/// manager.
		/// </summary>
		void Cancel()
		{
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.Top);
		}
	}
}
