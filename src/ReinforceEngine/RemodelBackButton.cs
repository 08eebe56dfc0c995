/*
 * Back button for the remodel flow. From Top it sends the main scene manager to Home, and from
 * RemodelExecute or RemodelEffectFinish it returns to RemodelTop. Any other status ignores the
 * click.
 */
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
	public class RemodelBackButton : MonoBehaviour
	{
		private	void OnClick()
		{
			switch (
				SingletonMonoBehaviour<ReinforceSceneManager>.Instance.CurrentStatus
			)
			{
				case "Top":
					
					SingletonMonoBehaviour<SceneManager>.Instance.SendEvent( SceneSendKey.Home );
					break;
				case "RemodelExecute":
					
					SendToRemodelExecute();
					break;
				case "RemodelEffectFinish":
					
					SendToRemodelExecute();
					break;
			}
		}
		
		/// <summary>
		/// Slides the object window in with an empty callback, turns the scroll camera back on, and
		/// then moves the scene to RemodelTop.
		/// </summary>
		private	void SendToRemodelExecute()
		{
			ReinforceMaker.Instance.ObjectsWindowTween(
				true,
				delegate {
				}
			 );
			
			ReinforceMaker.Instance.ScrollCameraActive( true );
			
			SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent( ReinforceSceneManager.SceneSendKey.RemodelTop );
		}
	}
}
