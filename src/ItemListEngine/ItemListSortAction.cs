/*
 * Opens the sort window and its receiver when the state starts and closes both when it stops, so
 * the sort UI exists only while this state runs.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Actions;
using Nordatro;

namespace ItemListEngine
{
	[Category("ItemList")]
	public class ItemListSortAction : ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.SortWindowEnable(true);
			SingletonMonoBehaviour<ItemListMaker>.Instance.SortReceiverEnable(true);
		}
		
		protected override void OnUpdate()
		{
		}
		
		protected override void OnStop()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.SortWindowEnable(false);
			SingletonMonoBehaviour<ItemListMaker>.Instance.SortReceiverEnable(false);
		}
	}
}
