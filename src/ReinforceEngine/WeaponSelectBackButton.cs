/*
 * Back button for the weapon selection screens, with behavior chosen by the current status.
 */
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
	public class WeaponSelectBackButton : MonoBehaviour
	{	
		private	void OnClick()
		{
			switch (
				SingletonMonoBehaviour<ReinforceSceneManager>.Instance.CurrentStatus
			)
			{
				case "Top":
					
					// From Top it leaves the reinforce scene for the formation menu and slides the
					// object window out.
					SceneManager.TrySendEvent( SceneSendKey.FormationMenu );
					
					ReinforceMaker.Instance.ObjectsWindowTween(
						false,
						delegate {
						}
					 );
					break;
				case "Execute":
					
					SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent( ReinforceSceneManager.SceneSendKey.Top );
					break;
				case "RemodelTop":
					
					ReinforceMaker.Instance.ObjectsWindowTween(
						false,
						delegate {
						}
					 );
					// From RemodelTop the target depends on the previous status: after ItemLoad or
					// RemodelSort it leaves to the formation menu, and otherwise it returns to
					// RemodelExecute.
					if ( "ItemLoad" == SingletonMonoBehaviour<ReinforceSceneManager>.Instance.LastStatus
					 || "RemodelSort" == SingletonMonoBehaviour<ReinforceSceneManager>.Instance.LastStatus )
					{
						SceneManager.TrySendEvent( SceneSendKey.FormationMenu );
					}
					else
					{
						SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent( ReinforceSceneManager.SceneSendKey.RemodelExecute );
					}
					break;
				case "RemodelExecute":
					
					// From RemodelExecute it goes back to Execute.
					SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent( ReinforceSceneManager.SceneSendKey.Execute );
					break;
			}
		}
	}
}
