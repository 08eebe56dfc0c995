/*
 * Loads the selected area's quest data and the world map side by side behind a loading display.
 * OnUpdate advances both enumerators in the same tick and ends the action only when both have
 * finished. The quest coroutine fetches the area's dungeons and selects the first one. It then
 * fetches that dungeon's quests and loads its background, and each API step waits for its callback
 * before moving on.
 */
using Nordatro;

namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class QuestLoadAction : ActionTask
	{
		protected override string info
		{
			get { return "QuestLoad"; }
		}

		private System.Collections.IEnumerator questLoad = null;
		private System.Collections.IEnumerator worldLoad = null;


		protected override void OnExecute ()
		{
			SceneFront.TryShowLoading(true, true);
			this.questLoad = this.QuestLoad();
			this.worldLoad = MultiQuestSceneManager.Instance.WorldMap.LoadMap();
		}

		protected override void OnUpdate ()
		{
			if (this.questLoad != null && !this.questLoad.MoveNext()) this.questLoad = null;
			if (this.worldLoad != null && !this.worldLoad.MoveNext()) this.worldLoad = null;
			if (this.questLoad == null && this.worldLoad == null)
			{
				this.EndAction();
			}
		}

		private System.Collections.IEnumerator QuestLoad ()
		{
			var data = MultiQuestSceneManager.Data;

			// ダンジョンリストの取得
			var isApi = true;
			var scenarioVersion = 0;
			var userDungeons = (Model.UserDungeon[])null;
			ApiCall.GetUserDungeons(data.SelectAreaId, (Model.UserDungeonList call) =>
			{
				scenarioVersion = call.scenario_version;
				userDungeons = call.user_dungeons;
				isApi = false;
			});
			while (isApi) yield return null;

			data.SetUserDungeons(userDungeons);

			// The first dungeon becomes the selection, so the response must hold at least one; an
			// empty array throws here.
			data.SelectDungeonId = userDungeons[0].dungeon_id;
			data.SelectUserDungeon = userDungeons[0];

			// シナリオバージョン更新
			if (0 < scenarioVersion)
			{
				// Only a positive version replaces the stored one; zero or a negative value leaves
				// GameData.ScenarioVersion unchanged.
				GameData.ScenarioVersion = scenarioVersion;
			}

			// クエストリストの取得
			isApi = true;
			var userQuests = (Model.UserQuest[])null;
			ApiCall.GetUserQuests(data.SelectDungeonId, (Model.UserQuestList call) =>
			{
				userQuests = call.user_quests;
				isApi = false;
			});
			while (isApi) yield return null;

			data.SetUserQuests(userQuests);

			// クエスト背景の取得
			var bgId = data.SelectUserDungeon.dungeon.background_id;
			// The background comes from SelectUserDungeon, which was set above to the first
			// dungeon.
			var load = MultiQuestSceneManager.Asset.LoadDungeonBG(bgId);
			while (load.MoveNext()) yield return null;
		}
	}
}
