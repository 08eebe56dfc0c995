/*
 * Fetches the user's decks and loads their partner and weapon textures at 30 FPS with the loading
 * indicator shown, ending when done.
 */
using System.Collections;
using Nordatro;
using UnityEngine;

namespace EventQuestEngine.Task
{
	public class ActionPreparationLoad : EventQuestActionTask
	{
		protected override string info
		{
			get { return "PreparationLoad"; }
		}
		private IEnumerator load;
		protected override void OnExecute()
		{
			Setting.SetFPS(30);
			SceneFront.TryShowLoading(true);
			load = Load();
		}
		protected override void OnUpdate () {
			if (load != null && !load.MoveNext())
			{
				load = null;
			}
			if (load == null)
			{
				EndAction();
			}
		}
		private IEnumerator Load()
		{
			// Returns at once when decks are already in Data, so the decks and their textures are
			// fetched only once until Data.Clear sets UserDecks back to null.
			if (EventQuestScene.Data.UserDecks != null) { yield break; }
			Model.UserDeck[] userDecks = null;
			bool isApi = true;
			ApiCall.GetUserDecks(call => {
				userDecks = call.user_decks;
				isApi = false;
			});
			while (isApi) { yield return null; }
			EventQuestScene.Data.SetUserDecks(userDecks);
			var load = EventQuestScene.Asset.LoadDeckAsset(userDecks);
			while (load.MoveNext()) { yield return null; }
		}
	}
}
