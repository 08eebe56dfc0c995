/*
 * Starts the selected quest. It copies the selected quest, deck and names into GameData and
 * MenuManager, plays the start sound and the leader's voice, waits on a loading screen, and then
 * loads the next scene. The deck leader is the first weapon of the selected deck.
 */
using System.Collections;
using DG.Tweening;
using Nordatro;
using Sound = Nordatro.Sound;
using Menu;
using UnityEngine;

namespace EventQuestEngine.Task
{
	public class ActionEntry : EventQuestActionTask
	{
		protected override string info
		{
			get { return "Entry"; }
		}
		private IEnumerator entry;
		protected override void OnExecute ()
		{
			SceneFront.TryShowLoading(true);
			entry = Entry();
		}
		protected override void OnUpdate () {
			if (entry != null && !entry.MoveNext())
			{
				entry = null;
			}
			if (entry == null)
			{
				EndAction();
			}
		}
		private IEnumerator Entry()
		{
			// The selections are read before Data.Clear below drops them; each of the three must
			// be non-null for the member accesses that follow.
			var userDungeon = EventQuestScene.Data.SelectUserDungeon;
			var userQuest = EventQuestScene.Data.SelectUserQuest;
			var userDeck = EventQuestScene.Data.SelectUserDeck;
			// ゲームデータ設定
			GameData.SelectQuest = EventQuestScene.Data.SelectQuestId;
			GameData.SelectDeck = EventQuestScene.Data.SelectDeckSeq;
			GameData.DungeonName = userDungeon.dungeon.name;
			GameData.QuestName = userQuest.quest.name;
			int weaponId = userDeck.user_weapons[0].weapon_id;
			GameData.SelectDeckLeader = weaponId;
			SoundController.StopBGM(0.2f);
			SoundController.PlaySE(Sound.SE.QuestStart);
			int audioId = 9;
			WeaponVoice.Play(weaponId, audioId, false, 0);
			MenuManager.questId = userQuest.quest_id;
			MenuManager.scenarioType = ScenarioType.Prologue;
			// prologueId and epilogueId stay null when the quest says not to show them.
			MenuManager.prologueId = userQuest.show_prologue ? userQuest.quest.prologue : null;
			MenuManager.epilogueId = userQuest.show_epilogue ? userQuest.quest.epilogue : null;
			var sceneFront = SingletonMonoBehaviour<SceneFront>.Instance;
			// With a prologue, the player goes to the "Utage" scene behind a black mask faded in
			// over 0.3 seconds. Otherwise, the tips loading screen for the leader weapon runs to
			// completion and "Battle" follows. Without a SceneFront, both waits are skipped.
			bool isStory = !string.IsNullOrEmpty(MenuManager.prologueId);
			string sceneName = "Battle";
			if (!isStory)
			{
				if (sceneFront != null)
				{
					SceneFront.TryShowLoading(false);
					sceneFront.TipsLoading.SetActive(true);
					sceneFront.TipsLoading.Init(weaponId);
					while (!sceneFront.TipsLoading.IsCompleted) { yield return null; }
				}
			}
			else
			{
				sceneName = "Utage";
				if (sceneFront != null)
				{
					bool isMask = true;
					sceneFront.Loading.ShowMask(0.3f, Color.black, () => isMask = false);
					while (isMask) { yield return null; }
				}
			}
			// The data and asset caches are cleared before the scene load starts, after everything
			// needed has been copied into GameData and MenuManager.
			EventQuestScene.Data.Clear();
			EventQuestScene.Asset.Clear();
			Application.LoadLevelAsync(sceneName);
		}
	}
}
