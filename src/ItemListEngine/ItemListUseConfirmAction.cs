/*
 * Opens the use-confirmation popup on entry, passing true so that the confirm receiver and the
 * popup camera are switched on.
 */
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	[NodeCanvas.Category("ItemList")]
	public class ItemListUseConfirmAction : NodeCanvas.ActionTask 
	{
		protected override void OnExecute ()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.PopupConfirm(true);
		}
		protected override void OnUpdate () {}
		protected override void OnStop () {}
	}
}
