/*
 * Resets the mission scene to idle: stops deck loading, destroys and hides the mission panels,
 * clears data and starts an asset unload, then ends once the scene reports it is loading.
 */
using Nordatro;


namespace MissionEngine
{
	public class MissionWaitAction : MissionActionTask
	{
		protected override void OnExecute ()
		{
			MissionScene.State.StopLoadDeck();
			
			MissionScene.UI.Header.SetActive(false);
			
			MissionScene.UI.Mission.DestroyScrollView();
			MissionScene.UI.Mission.SetActive(false);
			
			MissionScene.UI.Confirm.SetActive(false);
			
			MissionScene.UI.Deck.DestroyScrollView();
			MissionScene.UI.Deck.SetActive(false);
			
			MissionScene.UI.Receiver.SetActive(false);
			
			MissionScene.UIEffect.SetActive(false);
			
			MissionScene.UIResult.SetActive(false);
			
			MissionScene.Data.Clear();
			
			// The unload runs on its own coroutine without being awaited; OnUpdate watches IsLoad
			// instead.
			StartCoroutine(MissionScene.Asset.Unload());
		}
		
		
		protected override void OnUpdate ()
		{
			if (SingletonMonoBehaviour<MissionScene>.Instance.IsLoad) {
				EndAction();
			}
		}
	}
}
