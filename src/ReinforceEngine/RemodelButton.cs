/*
 * Confirm button whose event depends on status: in Execute it sends ItemLoad, in RemodelExecute it
 * sends Execute, and in any other status it does nothing.
 */
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
	public class RemodelButton : MonoBehaviour
	{
		private	void OnClick()
		{
			var manager = SingletonMonoBehaviour<ReinforceSceneManager>.Instance;
			
			switch (
				manager.CurrentStatus
			)
			{
				case "Execute":
					
					manager.SendEvent( ReinforceSceneManager.SceneSendKey.ItemLoad );
					break;
				case "RemodelExecute":
					
					manager.SendEvent( ReinforceSceneManager.SceneSendKey.Execute );
					break;
			}
		}
	}
}
