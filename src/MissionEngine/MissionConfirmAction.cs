/*
 * Opens the confirm screen for the mission whose ID equals state.MissionId, hiding the mission
 * list and deck panels first.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace MissionEngine
{
	public class MissionConfirmAction : MissionActionTask
	{
		protected override void OnExecute ()
		{
			var mission = MissionScene.Data.Missions.Find(d => d.ID == state.MissionId);
			
			
			MissionScene.UI.Mission.SetActive(false);
			MissionScene.UI.Deck.SetActive(false);
			MissionScene.UI.Confirm.SetActive(true);
			MissionScene.UI.Confirm.Setup(mission);
		}
	}
}
