/*
 * Shows the start-mission effect for the deck matching state.DeckSeq. It turns on the receiver at
 * zero alpha, hides loading, and ends within the same call.
 */
using Nordatro;


namespace MissionEngine.Task.Start
{
	public class ActionSetup : StartActionTask
	{
		protected override void OnExecute ()
		{
			var deck = MissionScene.Data.UserDecks.Find(d => d.sequence == state.DeckSeq);
			
			MissionScene.UIEffect.SetActive(true);
			MissionScene.UIEffect.StartMission.SetActive(true);
			MissionScene.UIEffect.StartMission.Setup(deck);
			MissionScene.UI.Receiver.SetActive(true);
			MissionScene.UI.Receiver.TweenAlpha(0f,0f,null);
			SceneFront.TryShowLoading(false, true);
			
			EndAction();
		}
	}
}
