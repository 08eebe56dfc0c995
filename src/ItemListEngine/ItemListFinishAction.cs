/*
 * Calls ItemListMaker.FinishPopup on entering the state and PopupConfirm(false) on leaving it.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Actions;
using Nordatro;

namespace ItemListEngine
{
	[Category("ItemList")]
	public class ItemListFinishAction : ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.FinishPopup();
		}
		
		protected override void OnUpdate()
		{
		}
		
		protected override void OnStop()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.PopupConfirm(false);
		}
	}
}
