/*
 * Closes the sort panel: Sort returns to Top, RemodelSort returns to RemodelTop, and any other
 * status ignores the click.
 */
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
	public class SortCloseButton : MonoBehaviour
	{	
		private	void OnClick()
		{
			var manager = SingletonMonoBehaviour<ReinforceSceneManager>.Instance;
			
			switch (
				manager.CurrentStatus
			)
			{
				case "Sort":
					
					manager.SendEvent( ReinforceSceneManager.SceneSendKey.Top );
					break;
				case "RemodelSort":
					
					manager.SendEvent( ReinforceSceneManager.SceneSendKey.RemodelTop );
					break;
			}
		}
	}
}
