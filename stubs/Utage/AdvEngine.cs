// Replacement for the Utage plug-in: AdvEngine, the novel engine. A scenario plays here as its SendMessage commands, one a frame, and then ends.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utage
{
	public class AdvEngine : MonoBehaviour
	{
		[SerializeField] AdvUiManager uiManager;
		// The object whose OnDoCommand receives the SendMessage commands.
		[SerializeField] GameObject sendMessageTarget;
		// How long a scenario with no commands takes, in seconds.
		[SerializeField] float scenarioTime = 0.5f;

		public AdvScenarioDataExported ScenarioData { get; private set; }
		public AdvSettingDataManager SettingData { get; private set; }
		public string ScenarioLabel { get; private set; }
		public bool IsStarted { get; private set; }
		public bool IsEndScenario { get; private set; }
		public bool IsPausingScenario { get; private set; }
		public bool IsSkip { get; set; }

		readonly Queue<AdvCommandSendMessage> pending = new Queue<AdvCommandSendMessage>();
		float waited;
		bool playing;

		public AdvUiManager UiManager
		{
			get
			{
				if (uiManager == null) uiManager = GetComponent<AdvUiManager>() ?? gameObject.AddComponent<AdvUiManager>();
				return uiManager;
			}
		}

		public GameObject SendMessageTarget { get { return sendMessageTarget; } set { sendMessageTarget = value; } }

		public void BootFromExportData(AdvScenarioDataExported scenarioData, AdvSettingDataManager settingData)
		{
			ScenarioData = scenarioData;
			SettingData = settingData;
		}

		public void StartGame(string scenarioLabel)
		{
			ScenarioLabel = scenarioLabel;
			pending.Clear();
			AdvScenarioSheet sheet = ScenarioData != null ? ScenarioData.Find(scenarioLabel) : null;
			if (sheet != null) foreach (AdvCommandSendMessage c in sheet.commands) pending.Enqueue(c);
			IsStarted = true;
			IsEndScenario = false;
			IsPausingScenario = false;
			waited = 0f;
			playing = true;
		}

		public void PauseScenario() { IsPausingScenario = true; }
		public void ResumeScenario() { IsPausingScenario = false; }

		void Update()
		{
			if (!playing || IsPausingScenario) return;
			if (pending.Count > 0)
			{
				AdvCommandSendMessage c = pending.Dequeue();
				GameObject target = sendMessageTarget != null ? sendMessageTarget : gameObject;
				target.SendMessage("OnDoCommand", c, SendMessageOptions.DontRequireReceiver);
				return;
			}
			waited += IsSkip ? scenarioTime : Time.deltaTime;
			if (waited >= scenarioTime) Finish();
		}

		void Finish()
		{
			playing = false;
			pending.Clear();
			IsEndScenario = true;
			Debug.Log("Utage: scenario " + ScenarioLabel + " ended");
			}
	}
}
