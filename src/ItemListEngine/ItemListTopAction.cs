/*
 * Entry action for the item list's top state. It shows the item tutorial popup when a SceneFront
 * exists and resets ItemListMaker's weapons, lists, receivers and labels. It then calls
 * ItemListScene.LoadFinish, whose IsReady flag ItemListAction polls, and sets the header.
 */
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	[NodeCanvas.Category("ItemList")]
	public class ItemListTopAction : NodeCanvas.ActionTask 
	{
		protected override void OnExecute ()
		{
			var front = BattleEngine.SingletonMonoBehaviour<SceneFront>.Instance;
			if (front) { front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_item); }

			SingletonMonoBehaviour<ItemListMaker>.Instance.SortRootEnable(true);
			SingletonMonoBehaviour<ItemListMaker>.Instance.ReceiverEnable(false);
			SingletonMonoBehaviour<ItemListMaker>.Instance.DestroyWeapons();
			SingletonMonoBehaviour<ItemListMaker>.Instance.ScrollStop();
			SingletonMonoBehaviour<ItemListMaker>.Instance.ObjectsWindowTween(false, () => {});
			SingletonMonoBehaviour<ItemListMaker>.Instance.ConfirmReceiverActive(false);
			SingletonMonoBehaviour<ItemListMaker>.Instance.HeaderCameraEnable(true);
			SingletonMonoBehaviour<ItemListMaker>.Instance.CameraScrollReceiverEnable(false);
			SingletonMonoBehaviour<ItemListMaker>.Instance.SetSortLabelDefault();
			SingletonMonoBehaviour<ItemListMaker>.Instance.WeaponListRootEnable(true);
			
			// Emptying parentList and contentsList drops the entries from a previous weapon list;
			// MaskEnable and Sort read these lists.
			SingletonMonoBehaviour<ItemListMaker>.Instance.parentList.Clear();
			SingletonMonoBehaviour<ItemListMaker>.Instance.contentsList.Clear();
			
			// ItemListScene終了
			SingletonMonoBehaviour<ItemListScene>.Instance.LoadFinish();
			
			// ヘッダ表示
			var manager = SingletonMonoBehaviour<Global.UI.Manager>.DoesInstanceExist();
			// The header label and tips are set only when a Global.UI.Manager instance exists.
			if (manager)
			{
				manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Home);
				manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Item);
			}
		}
		protected override void OnUpdate () {}
		protected override void OnStop () {}
	}
}
