/*
 * Draws one row of the mission list and opens that mission's confirm screen when tapped. Setup
 * fills the row from a Mission. Running missions show a live remaining time, a gray mask and a
 * party icon for the deck sent; others show the required duration. A clear icon appears once the
 * mission has been cleared. timeLeft is -1 when not running, which keeps Update from ticking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MissionEngine
{
	public class MissionScrollParts : MonoBehaviour
	{
		[SerializeField]
		private Text numberText;
		[SerializeField]
		private Text nameText;
		[SerializeField]
		private Image timeLabel;
		[SerializeField]
		private Text timeText;
		[SerializeField]
		private List<Image> levels;
		[SerializeField]
		private Image clearIcon;
		[SerializeField]
		private Image partyIcon;
		[SerializeField]
		private Image grayMask;
		[SerializeField]
		[Space(10)]
		private Sprite labelTileLeft;
		[SerializeField]
		private Sprite labelNeedTime;
		[SerializeField]
		private Sprite iconDifficultyOn;
		[SerializeField]
		private Sprite iconDifficultyOff;
		[SerializeField]
		private Sprite[] iconActiveParties;
		[SerializeField]
		private Sprite[] iconRetireParties;

		private int missionId;
		private int timeLeft;
		private int deltaTime;

		public void Setup(Mission mission)
		{
			missionId = mission.ID;
			numberText.text = mission.Number.ToString("D3");
			nameText.text = mission.Name;

			if (mission.Running)
			{
				timeLeft = mission.TimeLeft;
				// TimeLeft 600 with a DeltaLoadTime() of 45 gives 555; the result never drops
				// below zero.
				deltaTime = Mathf.Max(0, timeLeft - MissionScene.Data.DeltaLoadTime());
				TimeSpan timeSpan = new TimeSpan(0, 0, deltaTime);
				timeText.text = timeSpan.ToStringView();
				timeLabel.sprite = labelTileLeft;
				timeLabel.SetNativeSize();

				grayMask.gameObject.SetActive(true);
				partyIcon.gameObject.SetActive(true);

				var userDeck = mission.UserDeck();

				// A status of "returning" picks from the retire sprites, and any other running
				// status from the active sprites. Both arrays are indexed by the deck's sequence
				// minus one, so sequence 1 uses element 0.
				if (mission.Status == "returning")
				{
					partyIcon.sprite = iconRetireParties[userDeck.sequence - 1];
				}
				else
				{
					partyIcon.sprite = iconActiveParties[userDeck.sequence - 1];
				}
				partyIcon.SetNativeSize();
			}
			else
			{
				timeLeft = -1;
				grayMask.gameObject.SetActive(false);
				partyIcon.gameObject.SetActive(false);

				TimeSpan timeSpan = new TimeSpan(0, 0, mission.Duration);
				timeText.text = timeSpan.ToStringView();
				timeLabel.sprite = labelNeedTime;
				timeLabel.SetNativeSize();
			}

			for (uint i = 0; i < levels.Count; i++)
			{
				if (i < mission.Difficulty)
				{
					levels[(int)i].sprite = iconDifficultyOn;
				}
				else
				{
					levels[(int)i].sprite = iconDifficultyOff;
				}
				levels[(int)i].SetNativeSize();
			}

			clearIcon.gameObject.SetActive(0 < mission.ClearCount);
		}

		private void Update()
		{
			// The text is rewritten only when the computed second count changes, not every frame.
			if (0 < timeLeft)
			{
				int tick = Mathf.Max(0, timeLeft - MissionScene.Data.DeltaLoadTime());

				if (deltaTime != tick)
				{
					deltaTime = tick;
					timeText.text = new TimeSpan(0, 0, tick).ToStringView();
				}
			}
		}

		private void OnClick()
		{
			// The ID is stored before SendEvent so the Confirm event is raised with the tapped
			// mission already in the state.
			MissionScene.State.MissionId = missionId;
			MissionScene.State.SendEvent(MissionSendKey.Confirm);
			Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
		}
	}
}
