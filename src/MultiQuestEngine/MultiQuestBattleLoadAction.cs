/*
 * Hands off from the room to the battle scene. When this player created the room, it first reports
 * LoadStart for the room and waits for the reply. It then copies the chosen quest and deck into
 * global menu and game data and hides the plain loading display. Finally it shows the tips loading
 * screen keyed by the deck leader's weapon and starts loading the Battle scene asynchronously.
 */
using Nordatro;

namespace MultiQuestEngine
{
	using LegacyNodeCanvas;
	using UnityEngine;

	[Category("MultiQuest")]
	public class MultiQuestBattleLoadAction : ActionTask
	{
		protected override string info
		{
			get { return "BattleLoad"; }
		}

		private System.Collections.IEnumerator battleLoad = null;


		protected override void OnExecute ()
		{
			this.battleLoad = this.BattleLoad();
		}

		protected override void OnUpdate ()
		{
			if (this.battleLoad != null && !this.battleLoad.MoveNext()) this.battleLoad = null;
		}


		private System.Collections.IEnumerator BattleLoad ()
		{
			if (MultiQuestSceneManager.Instance.sceneType == MultiQuestSceneManager.SelectSceneType.Create)
			{
				var isApi = true;

				// Only the Create scene type reports room status; joiners skip straight to copying
				// data.
				ApiCall.UpdateRoomStatus(GameData.QuestRoom, "LoadStart", (Model.Room_Status _) =>
				{
					isApi = false;
				});
				while (isApi) yield return null;
			}

			Menu.MenuManager.questId = MultiQuestSceneManager.Data.SelectQuestId;
			Menu.MenuManager.scenarioType = Menu.ScenarioType.None;
			Menu.MenuManager.epilogueId = null;

			var tipsView = (SceneFront)null;

			GameData.SelectDeck = MultiQuestSceneManager.Instance.ReadyUI.SelectDeckSeq;

			MultiQuestSceneManager.Data.SelectDeckSeq = MultiQuestSceneManager.Instance.ReadyUI.SelectDeckSeq;
			Debug.Log(MultiQuestSceneManager.Data.SelectUserDeck.id);
			Debug.Log(MultiQuestSceneManager.Data.SelectUserDeck.user_weapons.Length);
			// The leader is the first weapon of the selected deck, so an empty weapon array throws
			// here.
			GameData.SelectDeckLeader = MultiQuestSceneManager.Data.SelectUserDeck.user_weapons[0].weapon_id;
			string sceneName = "Battle";

			SceneFront.TryShowLoading(false, true);

			tipsView = SceneFront.Instance;
			// Tips loading is shown only when a SceneFront instance exists, but the scene load
			// starts either way.
			if (tipsView != null) 
			{
				tipsView.TipsLoading.SetActive(true);
				tipsView.TipsLoading.Init(GameData.SelectDeckLeader);
			}

			// シーン移行時にはTips付きLoadingを表示してから移行します。
			Application.LoadLevelAsync(sceneName);
		}
	}
}
