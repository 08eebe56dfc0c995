/*
 * Drives the mission confirm screen. Setup fills the mission info and reward grid and picks which
 * button shows, while OnEntry and OnReturn raise Select and Cancel on the scene state.
 */
using UnityEngine;

namespace MissionEngine
{
	public class UIConfirm : MonoBehaviour
	{
		[SerializeField]
		private MissionInfo missionInfo;
		[SerializeField]
		private ConfirmReward confirmReward;
		[SerializeField]
		private GameObject entryButton;
		[SerializeField]
		private GameObject returnButton;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Setup(Mission mission)
		{
			missionInfo.Setup(mission);
			confirmReward.AddReward(mission);

			// Running missions never show entry, and they show return only while Status is
			// "start". Missions that are not running show entry only.
			if (mission.Running)
			{
				entryButton.SetActive(false);
				if (mission.Status == "start")
				{
					returnButton.SetActive(true);
				}
				else
				{
					returnButton.SetActive(false);
				}
			}
			else
			{
				entryButton.SetActive(true);
				returnButton.SetActive(false);
			}

			// Calling Update right away hides both buttons if Setup already computed a zero
			// countdown.
			missionInfo.Update();
		}

		public void HideMissionButton()
		{
			if (entryButton.activeSelf)
			{
				entryButton.SetActive(false);
			}

			if (returnButton.activeSelf)
			{
				returnButton.SetActive(false);
			}
		}

		public void OnEntry()
		{
			MissionScene.State.SendEvent(MissionSendKey.Select);
		}

		public void OnReturn()
		{
			MissionScene.State.SendEvent(MissionSendKey.Cancel);
		}
	}
}
