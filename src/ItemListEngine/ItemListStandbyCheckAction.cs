/*
 * Sends Standby when startFlag is false and the current state is not Standby, so clearing
 * startFlag brings the list back to idle.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Actions;
using Nordatro;

namespace ItemListEngine
{
	[Category("ItemList")]
	public class ItemListStandbyCheckAction : ActionTask
	{
		protected override void OnExecute()
		{
		}
		
		protected override void OnUpdate()
		{
			// The state-name check stops Standby from being sent again once the graph is already
			// there.
			if(!SingletonMonoBehaviour<ItemListSceneManager>.Instance.startFlag &&
				SingletonMonoBehaviour<ItemListSceneManager>.Instance.CurrentStateName != "Standby")
			{
				SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent<ItemListSceneManager.SceneSendKey>(ItemListSceneManager.SceneSendKey.Standby);
			}
		}
		
		protected override void OnStop()
		{
		}
	}
}
