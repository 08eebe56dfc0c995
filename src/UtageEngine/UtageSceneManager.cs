// The Utage scene's manager: boots the novel engine with the scenario and setting data, plays the sheet that the menu chose, and reports the end to the scene's state machine.
using System;
using System.Collections.Generic;
using UnityEngine;
using Utage;

namespace UtageEngine
{
	public class UtageSceneManager : Menu.SceneManager<UtageSceneManager>
	{
		public enum SceneSendKey { Setup, EngineStart, ScenerioStart, Scenario, Finish }

		// An asset shown by the scenario (a character or a background) that is closed and released at the end.
		public interface IAssetParts { void Close(Action onClosed); }

		[SerializeField] AdvEngine engine;
		[SerializeField] GameObject uiRoot;
		[SerializeField] GameObject nameChangeWindow;
		[SerializeField] GameObject skipButton;

		public AdvScenarioDataExported ScenarioData;
		public AdvSettingDataManager SettingData;
		public readonly List<IAssetParts> assetList = new List<IAssetParts>();
		public float speakerColor = 1f;
		public float otherColor = 0.4f;
		public int selectedWeaponId;
		public string QuestName { get; private set; }
		public string PlayerName { get; private set; }

		bool finishSent;

		public AdvEngine Engine
		{
			get
			{
				if (engine == null) engine = GetComponentInChildren<AdvEngine>(true) ?? gameObject.AddComponent<AdvEngine>();
				return engine;
			}
		}

		// The sheet to play: the prologue or the epilogue that the menu set up (each id reads null unless its type is set).
		public string CurrentSheetName
		{
			get { return Menu.MenuManager.prologueId ?? Menu.MenuManager.epilogueId; }
		}

		public void Setup()
		{
			Menu.FlagManager.IsUtageEngineLoaded = false;
			Menu.FlagManager.IsUtageScenarioLoaded = false;
			finishSent = false;
		}

		public void EngineStart()
		{
			Engine.BootFromExportData(ScenarioData, SettingData);
			if (Engine.SendMessageTarget == null) Engine.SendMessageTarget = gameObject;
			Menu.FlagManager.IsUtageEngineLoaded = true;
		}

		public void ScenarioStart()
		{
			finishSent = false;
			Debug.Log("Utage: start scenario " + CurrentSheetName);
			Engine.StartGame(CurrentSheetName);
			Menu.FlagManager.IsUtageScenarioLoaded = true;
		}

		void Update()
		{
			if (finishSent || engine == null || !engine.IsStarted || !engine.IsEndScenario) return;
			finishSent = true;
			SendEvent(SceneSendKey.Finish);
		}

		public void UIRootActive(bool active) { if (uiRoot != null) uiRoot.SetActive(active); }

		// The name window holds the scenario until the player confirms a name.
		public void NameChangeWindowEnable(bool enable)
		{
			if (nameChangeWindow != null) nameChangeWindow.SetActive(enable);
			if (engine == null) return;
			if (enable) engine.PauseScenario(); else engine.ResumeScenario();
		}

		public void SetName() { PlayerName = Menu.UserManager.playerName; }
		public void SetQuestName() { QuestName = CurrentSheetName; }
		public void SkipButtonActive(bool active) { if (skipButton != null) skipButton.SetActive(active); }
		public void SkipModeEnable(bool enable) { Engine.IsSkip = enable; }
		public void SoundStop() { Nordatro.AudioManager.StopBGM(); }
		// The first weapon is picked inside the tutorial scenario (tutorial_001_b): its SendMessage command
		// "TutorialWeapon" carries the chosen number in Arg2, and SetTutorialWeapon hands it to
		// selectedWeaponId, which UtageFinishAction sends to ApiCall.ChooseFirstWeapon.
		int tutorialWeapon;

		void OnDoCommand(AdvCommandSendMessage param)
		{
			if (param.Name == "TutorialWeapon") tutorialWeapon = int.Parse(param.Arg2);
		}

		public void SetTutorialWeapon() { selectedWeaponId = tutorialWeapon; }

		public void BattleSceneStart() { UnityEngine.SceneManagement.SceneManager.LoadScene("Battle"); }
		public void RootSceneStart() { UnityEngine.SceneManagement.SceneManager.LoadScene("Root"); }
		public void TutorialSceneStart() { UnityEngine.SceneManagement.SceneManager.LoadScene("Tutorial"); }
	}
}
