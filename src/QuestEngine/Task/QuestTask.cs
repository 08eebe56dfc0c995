/*
 * Defines the quest screen's state-machine tasks. Each task starts in OnExecute and, where it has
 * to wait, is polled in OnUpdate until it calls EndAction. Load tasks raise the frame rate to 30,
 * show the loading screen, and fetch API data and textures by stepping enumerators once per
 * update. Setup tasks build the UI, and in OnStop they lower the frame rate to 20 and hide
 * loading. API calls are awaited by polling a flag or result that the callback sets. ActionEntry
 * copies the selection into game-wide data and loads the battle or scenario scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace QuestEngine.Task
{
	public class ActionAreaList : QuestActionTask
	{
		protected override string info {
			get { return "AreaList"; }
		}

		protected override void OnExecute ()
		{
			ActiveArea ();

			// エリアに新着情報があったら消す
			if (Nordatro.GameData.NewArea) {
				Nordatro.GameData.NewArea = false;
			}

			Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction (manager => {
				manager.HeaderText.SetTips (Nordatro.Data.HeaderTips.AreaSelect);
			});
		}
	}

	public class ActionAreaLoad : QuestActionTask
	{
		IEnumerator areaLoad;

		IEnumerator worldLoad;

		protected override string info {
			get { return "AreaLoad"; }
		}

		protected override void OnExecute ()
		{
			Nordatro.Setting.SetFPS (30);
			Nordatro.SceneFront.TryShowLoading (true, true);
			// Both enumerators are created here but only advance in OnUpdate, one step each per
			// frame.
			areaLoad = AreaLoad ();
			worldLoad = QuestScene.UI.WorldMap.LoadMap ();
		}

		protected override void OnUpdate ()
		{
			// A finished enumerator is set to null so it is not stepped again. The task ends once
			// both are done, so the slower one sets the finish time.
			if (areaLoad != null) {
				if (!areaLoad.MoveNext ()) {
					areaLoad = null;
				}
			}
			if (worldLoad != null) {
				if (!worldLoad.MoveNext ()) {
					worldLoad = null;
				}
			}
			if (areaLoad == null && worldLoad == null) {
				EndAction ();
			}
		}

		IEnumerator AreaLoad ()
		{
			// The callback runs later, so the coroutine yields each frame until the callback
			// clears this flag.
			bool isApi = true;

			Model.UserArea[] userAreas = null;
			ApiCall.GetUserAreas (call => {
				userAreas = call.user_areas;
				isApi = false;
			});

			while (isApi) {
				yield return null;
			}

			// The area table is stored before the banners load, so lookups by area id already work
			// while textures are still loading.
			QuestScene.Data.SetUserAreas (userAreas);

			var load = QuestScene.Asset.LoadArea (userAreas);
			while (load.MoveNext ()) {
				yield return null;
			}
		}
	}

	public class ActionAreaMove : QuestActionTask
	{
		public enum Type {
			Start,
			Finish
		}
		public Type type;

		IEnumerator enumerator;

		protected override string info {
			get { return "AreaMove [" + type + "]"; }
		}

		protected override void OnExecute ()
		{
			// Start runs the move coroutine. Finish resets the selection and area UI at once and,
			// with no enumerator, ends on the next update.
			switch (type) {
			case Type.Start:	enumerator = AreaMove ();	break;
			case Type.Finish:	enumerator = null;			Finish ();	break;
			default:			enumerator = null;		break;
			}
		}

		protected override void OnUpdate ()
		{
			if (enumerator != null) {
				if (!enumerator.MoveNext ()) {
					enumerator = null;
				}
			}
			if (enumerator == null) {
				EndAction ();
			}
		}

		IEnumerator AreaMove ()
		{
			int areaId = QuestScene.Data.SelectAreaId;

			Model.MoveAreaResult result = null;

			// エリア移動 API
			ApiCall.MoveArea (areaId, call => {
				Nordatro.GameData.SelectArea = areaId;
				Nordatro.GameData.ChatArea = areaId;
				result = call;
			});

			QuestScene.UI.Receiver.SetActive (true);
			QuestScene.UI.Receiver.WhiteMask.SetActive (true);
			// The white mask is switched on but left fully transparent.
			QuestScene.UI.Receiver.WhiteMask.SetAlpha (0f);

			DG.Tweening.Tween play = QuestScene.Select.Play ();
			while (DG.Tweening.TweenExtensions.IsPlaying (play)) {
				yield return null;
			}

			// The API result is awaited only after the tween ends, so whichever finishes first
			// adds no extra time.
			while (result == null) {
				yield return null;
			}

			Nordatro.SingletonMonoBehaviour<LogChatEngine.ChatManager>.TryAction (chat => {
				chat.ClearType (LogChatEngine.ChatType.Area);
			});

			// The background colour is taken from the new area's colour code in the API result.
			Menu.UserManager.bgColor = result.area.color_code.ToColor32 ();
			
			EndAction ();
		}

		void Finish ()
		{
			QuestScene.Select.Reset ();
			QuestScene.UI.Area.Clear ();
		}
	}

	public class ActionAreaSetup : QuestActionTask
	{
		protected override string info {
			get { return "AreaSetup"; }
		}

		protected override void OnExecute ()
		{
			// Resets the selection and rebuilds the area UI from current data, then ends at once.
			ActiveArea ();

			QuestScene.Select.Reset ();

			QuestScene.UI.Area.Clear ();
			QuestScene.UI.Area.Setup ();

			EndAction ();
		}

		protected override void OnStop ()
		{
			// Runs on stop rather than in OnExecute, so lowering the frame rate and hiding the
			// loading screen happen after EndAction.
			Nordatro.Setting.SetFPS (20);
			Nordatro.SceneFront.TryShowLoading (false, true);
		}
	}

	public class ActionDungeonList : QuestActionTask
	{
		protected override string info {
			get { return "DungeonList"; }
		}

		protected override void OnExecute ()
		{
			ActiveDungeon ();
			Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction (manager => {
				manager.HeaderText.SetTips (Nordatro.Data.HeaderTips.QuestSelect);
			});
		}
	}

	public class ActionDungeonLoad : QuestActionTask
	{
		IEnumerator dungeonLoad;
		IEnumerator worldLoad;

		protected override string info {
			get { return "DungeonLoad"; }
		}

		protected override void OnExecute ()
		{
			Nordatro.Setting.SetFPS (30);
			Nordatro.SceneFront.TryShowLoading (true, true);
			dungeonLoad = DungeonLoad ();
			worldLoad = QuestScene.UI.WorldMap.LoadMap ();
		}

		protected override void OnUpdate ()
		{
			if (dungeonLoad != null) {
				if (!dungeonLoad.MoveNext ()) {
					dungeonLoad = null;
				}
			}
			if (worldLoad != null) {
				if (!worldLoad.MoveNext ()) {
					worldLoad = null;
				}
			}
			if (dungeonLoad == null && worldLoad == null) {
				EndAction ();
			}
		}

		IEnumerator DungeonLoad ()
		{
			bool isApi = true;

			// If no area resolves, either because none is selected or the table is unset, areas
			// are fetched again and the selection is re-resolved.
			var userArea = QuestScene.Data.SelectUserArea;
			
			if (userArea == null) {
				isApi = true;

				Model.UserArea[] userAreas = null;
				ApiCall.GetUserAreas (call => {
					userAreas = call.user_areas;
					isApi = false;
				});

				while (isApi) {
					yield return null;
				}

				QuestScene.Data.SetUserAreas (userAreas);
				
				userArea = QuestScene.Data.SelectUserArea;
			}

			isApi = true;

			int scenarioVersion = 0;
			Model.UserDungeon[] userDungeons = null;
			ApiCall.GetUserDungeons (userArea.area_id, call => {
				scenarioVersion = call.scenario_version;
				userDungeons = call.user_dungeons;
				isApi = false;
			});

			while (isApi) {
				yield return null;
			}
			
			QuestScene.Data.SetUserDungeons (userDungeons);

			// A scenario version of 0 or less from the API leaves the stored game-wide value
			// unchanged.
			if (0 < scenarioVersion) {
				Nordatro.GameData.ScenarioVersion = scenarioVersion;
			}

			// Quests are requested one dungeon at a time, each awaited before the next, so 4
			// dungeons mean 4 sequential calls.
			foreach (var userDungeon in userDungeons) {
				isApi = true;
				Model.UserQuest[] userQuests = null;
				ApiCall.GetUserQuests (userDungeon.dungeon_id, call => {
					userQuests = call.user_quests;
					isApi = false;
				});

				while (isApi) {
					yield return null;
				}
				
				QuestScene.Data.SetUserQuests (userDungeon.dungeon_id, userQuests);
			}

			// Dungeon textures are unloaded first, so LoadDungeon fetches every dungeon in the new
			// list and none from an earlier area remain.
			QuestScene.Asset.UnloadDungeon ();
			var load = QuestScene.Asset.LoadDungeon (userDungeons);
			while (load.MoveNext ()) {
				yield return null;
			}
		}
	}

	public class ActionDungeonSetup : QuestActionTask
	{
		protected override string info {
			get { return "DungeonSetup"; }
		}

		protected override void OnExecute ()
		{
			ActiveDungeon ();

			QuestScene.UI.Dungeon.Clear ();
			QuestScene.UI.Dungeon.Setup ();

			Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction (uiManager => {
				// Needs a selected area in the data, because the lookup result is dereferenced
				// directly.
				var area = QuestScene.Data.SelectUserArea.area;
				uiManager.HeaderText.UpdatePubArea (area.pub_name, area.name);
			});

			EndAction ();
		}

		protected override void OnStop ()
		{
			Nordatro.Setting.SetFPS (20);
			Nordatro.SceneFront.TryShowLoading (false, true);
		}
	}

	public class ActionEntry : QuestActionTask
	{
		IEnumerator entry;

		protected override string info {
			get { return "Entry"; }
		}

		protected override void OnExecute ()
		{
			Nordatro.SceneFront.TryShowLoading (true, true);
			entry = Entry ();
		}

		protected override void OnUpdate ()
		{
			if (entry != null) {
				if (!entry.MoveNext ()) {
					entry = null;
				}
			}
			if (entry == null) {
				EndAction ();
			}
		}

		IEnumerator Entry ()
		{
			// Needs a selected dungeon, a selected quest and a selected deck with at least one
			// weapon. The first weapon is treated as the deck leader.
			var userDungeon = QuestScene.Data.SelectUserDungeon;
			var userQuest = QuestScene.Data.SelectUserQuest;
			var userDeck = QuestScene.Data.SelectUserDeck;

			Nordatro.GameData.SelectQuest = QuestScene.Data.SelectQuestId;
			Nordatro.GameData.SelectDeck = QuestScene.Data.SelectDeckSeq;

			Nordatro.GameData.DungeonName = userDungeon.dungeon.name;
			Nordatro.GameData.QuestName = userQuest.quest.name;
			
			// クエスト開始中のリーダーの武器IDを保持
			int weaponId = userDeck.user_weapons [0].weapon_id;
			Nordatro.GameData.SelectDeckLeader = weaponId;

			Nordatro.SoundController.StopBGM (0.2f);

			//クエスト開始SE
			Nordatro.SoundController.PlaySE (Nordatro.Sound.SE.QuestStart);

			int audioId = 9;
			Nordatro.WeaponVoice.Play (weaponId, audioId);

			Menu.MenuManager.questId = userQuest.quest_id;
			Menu.MenuManager.scenarioType = Menu.ScenarioType.Prologue;
			// The prologue and epilogue ids are null when the quest's flags say not to show them.
			Menu.MenuManager.prologueId = userQuest.show_prologue ? userQuest.quest.prologue : null;
			Menu.MenuManager.epilogueId = userQuest.show_epilogue ? userQuest.quest.epilogue : null;

			var sceneFront = Nordatro.SceneFront.Instance;
			string sceneName = "Battle";
			// With no prologue, the task goes to Battle behind the tips loading screen and waits
			// for it to complete. With a prologue, it goes to Utage once the black mask's callback
			// fires.
			if (string.IsNullOrEmpty (Menu.MenuManager.prologueId)) {
				if (sceneFront != null) {
					Nordatro.SceneFront.TryShowLoading (false, true);
					sceneFront.TipsLoading.SetActive (true);
					sceneFront.TipsLoading.Init (weaponId);
					while (!sceneFront.TipsLoading.IsCompleted) {
						yield return null;
					}
				}
			} else {
				sceneName = "Utage";
				if (sceneFront != null) {
					bool isMask = true;
					sceneFront.Loading.ShowMask (0.3f, Color.black, () => {
						isMask = false;
					});
					while (isMask) {
						yield return null;
					}
				}
			}

			// Data and textures are cleared before the new level loads, so any later use of the
			// quest scene starts from an empty cache.
			QuestScene.Data.Clear ();
			QuestScene.Asset.Clear ();
			Application.LoadLevelAsync (sceneName);
		}
	}

	public class ActionLoadFinish : QuestActionTask
	{
		protected override string info {
			get { return "LoadFinish"; }
		}

		protected override void OnExecute ()
		{
			// Marking the scene ready lets a waiting QuestAction switch scenes. This task then
			// waits until the scene is enabled.
			Nordatro.SingletonMonoBehaviour<QuestScene>.Instance.LoadFinish ();
		}

		protected override void OnUpdate ()
		{
			if (Nordatro.SingletonMonoBehaviour<QuestScene>.Instance.IsEnable) {
				EndAction ();
			}
		}
	}

	public class ActionPreparation : QuestActionTask
	{
		protected override string info {
			get { return "Preparation"; }
		}

		protected override void OnExecute ()
		{
			Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction (manager => {
				manager.HeaderText.SetTips (Nordatro.Data.HeaderTips.QuestSubmit);
			});
		}
	}

	public class ActionPreparationLoad : QuestActionTask
	{
		IEnumerator load;

		protected override string info {
			get { return "PreparationLoad"; }
		}

		protected override void OnExecute ()
		{
			Nordatro.Setting.SetFPS (30);
			Nordatro.SceneFront.TryShowLoading (true, true);
			load = Load ();
		}

		protected override void OnUpdate ()
		{
			if (load != null) {
				if (!load.MoveNext ()) {
					load = null;
				}
			}
			if (load == null) {
				EndAction ();
			}
		}

		IEnumerator Load ()
		{
			// Decks load once until Data.Clear. If the table is already set, both the API call and
			// the deck textures are skipped.
			if (QuestScene.Data.UserDecks != null) {
				yield break;
			}

			Model.UserDeck[] userDecks = null;

			bool isApi = true;
			ApiCall.GetUserDecks (call => {
				userDecks = call.user_decks;
				isApi = false;
			});

			while (isApi) {
				yield return null;
			}

			QuestScene.Data.SetUserDecks (userDecks);

			var load = QuestScene.Asset.LoadDeckAsset (userDecks);
			while (load.MoveNext ()) {
				yield return null;
			}
		}
	}

	public class ActionPreparationSetup : QuestActionTask
	{
		protected override string info {
			get { return "PreparationSetup"; }
		}

		protected override void OnExecute ()
		{
			ActivePreparation ();

			QuestScene.UI.Preparation.Setup ();

			EndAction ();
		}

		protected override void OnStop ()
		{
			Nordatro.Setting.SetFPS (20);
			Nordatro.SceneFront.TryShowLoading (false, true);
		}
	}
}
