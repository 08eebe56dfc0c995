/*
 * Loads mission data for the scene. OnExecute creates the Load enumerator and sets the frame rate
 * to 30, and OnUpdate steps the enumerator once per frame. Once it finishes, OnUpdate waits for
 * the scene to be enabled. It then ends the action, or, when the scene was opened from home, sends
 * Finish or End depending on CheckConfirm. OnStop sets the frame rate to 20.
 */
using LegacyNodeCanvas;
using Nordatro;

using System;
using System.Collections;
using System.Collections.Generic;

namespace MissionEngine
{
	public class MissionLoadAction : MissionActionTask
	{
		/// <summary>
		/// Stepped by hand from OnUpdate; null means Load has run to its end.
		/// </summary>
		private IEnumerator load;
		
		protected override void OnExecute ()
		{
			Nordatro.Setting.SetFPS(30);
			
			load = Load();
		}
		
		
		protected override void OnUpdate ()
		{
			if (load != null) {
				// MoveNext returns false after LoadFinish has been called at the end of Load.
				if (load.MoveNext()) { return; }
				else { load = null; }
			}
			else if (SingletonMonoBehaviour<MissionScene>.Instance.IsEnable) {
				
				if (SingletonMonoBehaviour<MissionScene>.Instance.IsHome) {
					
					if (MissionScene.Data.CheckConfirm()) {
						// ホームの進捗確認からロード完了すると通知
						
						SoundController.StopVoice();
						state.SendEvent(MissionSendKey.Finish);
					}
					else {
						SoundController.PlayBGM(Nordatro.Sound.BGM.MyPage);
						// With no pending confirmation, the home music resumes and End is sent.
						state.SendEvent(MissionSendKey.End);
					}
				}
				else {
					EndAction();
				}
			}
		}
		
		protected override void OnStop ()
		{
			Nordatro.Setting.SetFPS(20);
		}
		
		/// <summary>
		/// Makes three API calls in turn, each with a local flag that its callback clears and the
		/// loop polls every frame: quests, then hunt sessions (whose callback also saves the load
		/// time), then decks.
		/// </summary>
		private IEnumerator Load()
		{
			SceneFront.TryShowLoading(true, true);
			
			bool load = true;
			Model.UserHuntQuest[] missions = null;
			ApiCall.GetUserHuntQuests(
				new System.Action<Model.UserHuntQuestList>(data =>
			{
				missions = data.user_hunt_quests;
				load = false;
			}));
			
			while (load) { yield return null; }
			
			load = true;
			Model.HuntSession[] sessions = null;
			ApiCall.GetHuntSessions(
				new System.Action<Model.HuntSessionList>(data =>
			{
				sessions = data.hunt_sessions;
				load = false;
				
				MissionScene.Data.SaveLoadTime();
			}));
			
			while (load) { yield return null; }
			
			var listMission = new List<Mission>();
			
			foreach (var mission in missions) {
				
				// Array.Find gives null when no session has this quest's ID, so that Mission is
				// built with a null session.
				var session = Array.Find(sessions, d => d.hunt_quest_id == mission.hunt_quest_id);
				
				listMission.Add(new Mission(mission, session));
			}
			
			MissionScene.Data.Missions = listMission;
			
			
			load = true;
			var listDeck = new List<Model.UserDeck>();
			
			ApiCall.GetUserDecks(2,
				(Model.UserDeckList userDecks) =>
			{
				listDeck.AddRange(userDecks.user_decks);
				load = false;
			});
			
			while (load) { yield return null; }
			
			MissionScene.Data.UserDecks = listDeck;
			
			SingletonMonoBehaviour<MissionScene>.Instance.LoadFinish();
		}
	}
}
