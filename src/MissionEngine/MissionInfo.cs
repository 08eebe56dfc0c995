/*
 * Shows a mission's details on the confirm and deck screens and, for a running mission, counts its
 * remaining time down. Setup fills the texts, cost icon, difficulty pips and time label. deltaTime
 * holds the countdown value, or -1 for no countdown. Update recomputes the remaining seconds each
 * frame and, on reaching zero, hides the confirm screen's mission buttons once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MissionEngine
{
	public class MissionInfo : MonoBehaviour
	{
		[SerializeField]
		private Text numberText;
		[SerializeField]
		private Text nameText;
		[SerializeField]
		private Text description;
		[SerializeField]
		private Image timeLabel;
		[SerializeField]
		private Text timeText;
		[SerializeField]
		private List<Image> levels;
		[SerializeField]
		private Image magicCost;
		[SerializeField]
		[Space(10)]
		private Sprite labelTimeLeft;
		[SerializeField]
		private Sprite labelNeedTime;
		[SerializeField]
		private Sprite iconDifficultyOn;
		[SerializeField]
		private Sprite iconDifficultyOff;
		[SerializeField]
		private Sprite[] iconNeedMp;

		private int timeLeft;
		private int deltaTime;

		public void Setup(Mission mission)
		{
			numberText.text = mission.Number.ToString("D3");
			nameText.text = mission.Name;
			description.text = mission.Description;
			// Cost must be from 1 to the number of sprites in iconNeedMp; cost 1 uses the first
			// sprite.
			magicCost.sprite = iconNeedMp[mission.Cost - 1];
			magicCost.SetNativeSize();

			if (mission.Running)
			{
				timeLeft = mission.TimeLeft;
				// Remaining seconds are TimeLeft minus MissionScene.Data.DeltaLoadTime(), floored
				// at zero; for example 300 and 120 give 180.
				deltaTime = Mathf.Max(0, timeLeft - MissionScene.Data.DeltaLoadTime());
                timeText.text = new TimeSpan(0, 0, deltaTime).ToStringView();
				timeLabel.sprite = labelTimeLeft;
				timeLabel.SetNativeSize();
			}
			else
			{
				deltaTime = -1;
                TimeSpan timeSpan = new TimeSpan(0, 0, mission.Duration);
				timeText.text = timeSpan.ToStringView();
				timeLabel.sprite = labelNeedTime;
				timeLabel.SetNativeSize();
			}

			// With five images and Difficulty 3, the first three get the on sprite and the last
			// two get the off sprite.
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
		}

		public void Update()
		{
			if (-1 < deltaTime)
			{
				int tick = Mathf.Max(0, timeLeft - MissionScene.Data.DeltaLoadTime());

				if (deltaTime != tick)
				{
					deltaTime = tick;
					timeText.text = new TimeSpan(0, 0, deltaTime).ToStringView();
				}

				if (deltaTime == 0)
				{
					deltaTime = -1;
					MissionScene.UI.Confirm.HideMissionButton();
				}
			}
		}
	}
}
