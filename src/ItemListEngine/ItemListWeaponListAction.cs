/*
 * State action for the weapon list. On entry it turns on both receivers, closes the confirm popup
 * and shows the sort button, and on stop it hides the sort button again, so the button is shown
 * only while this state runs.
 */
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	[NodeCanvas.Category("ItemList")]
	public class ItemListWeaponListAction : NodeCanvas.ActionTask 
	{
		protected override void OnExecute ()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.ReceiverEnable(true);
			SingletonMonoBehaviour<ItemListMaker>.Instance.ConfirmReceiverActive(true);
			SingletonMonoBehaviour<ItemListMaker>.Instance.PopupClose();
			SingletonMonoBehaviour<ItemListMaker>.Instance.SortButtonEnable(true);
		}
		protected override void OnUpdate () {}
		protected override void OnStop () 
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.SortButtonEnable(false);
		}
	}
}
