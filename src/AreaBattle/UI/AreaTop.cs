/*
 * Fills the area battle top panel from the player's cached ranking, the battle area and the
 * schedule timer. ActionTop calls Setup once after a load and then SetTime each time the countdown
 * changes. The button handlers send state machine events. OnRanking first drops rank data cached
 * for another area, and OnRule shows the rule leaflet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Global.UI;

namespace AreaBattle.UI
{
	public class AreaTop : MonoBehaviour
	{
		[SerializeField]
		private Text areaName;
		[SerializeField]
		private Text areaRate;
		[SerializeField]
		private Text areaRule;
		[SerializeField]
		private Image titleStatus;
		[SerializeField]
		private Image titleSuffix;
		[SerializeField]
		private Text totalRank;
		[SerializeField]
		private Text areaRank;
		[SerializeField]
		private Text fameValue;
		[SerializeField]
		private Text winCount;
		[SerializeField]
		private Text loseCount;
		[SerializeField]
		private Text avengerCount;
		[SerializeField]
		private Text scheduleTime;
		[SerializeField]
		private Image battleImage;
		[SerializeField]
		private Image ruleImage;
		[SerializeField]
		private ButtonEvent battleButton;
		[SerializeField]
		private RectTransform starLayout;
		[SerializeField]
		private GameObject plusIcon;
		[SerializeField]
		private Prefab starPreafb;
		[SerializeField]
		private Sprite[] battleSprites;
		[SerializeField]
		private Sprite[] ruleSprites;
		[SerializeField]
		private Sprite[] statusSprites;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void Setup()
		{
			Model.MyRanking myRanking = AreaBattleManager.Data.MyRanking;
			Model.Area area = AreaBattleManager.Data.BattleArea;
			Timer scheduleTimer = AreaBattleData.Timer;

			this.areaName.text = area.name;
			this.areaRate.text = area.score_scale.ToString("0.0#####");
			this.areaRule.text = area.battle_rule_description;

			//-------------------------------
			this.totalRank.text = myRanking.pvp_user.rank.ToString();
			this.areaRank.text = myRanking.pvp_user.area_rank.ToString();
			this.fameValue.text = myRanking.pvp_user.score.ToString();
			this.winCount.text = myRanking.pvp_user.daily_attack_win_count.ToString();
			this.loseCount.text = myRanking.pvp_user.daily_attack_lose_count.ToString();
			this.avengerCount.text = myRanking.pvp_user.daily_defense_win_count.ToString();

			//-------------------------------
			int statusId = myRanking.pvp_user.pvp_class_id;
			// Valid class ids run from 1 to one less than the sprite count; index 0 is the
			// fallback. Ids above 3 show their sprite as a suffix under sprite 0. Example: 5 gives
			// title sprites[0] and suffix sprites[5], 2 gives sprites[2] with no suffix, and 0
			// gives sprites[0].
			if (1 <= statusId && statusId < this.statusSprites.Length)
			{
				this.titleStatus.sprite = this.statusSprites[statusId];

				if (3 < statusId)
				{
					this.titleSuffix.enabled = true;
					this.titleSuffix.sprite = this.titleStatus.sprite;
					this.titleSuffix.SetNativeSize();
					this.titleStatus.sprite = this.statusSprites[0];
				}
				else this.titleSuffix.enabled = false;

				this.titleStatus.SetNativeSize();
			}
			else
			{
				this.titleStatus.sprite = this.statusSprites[0];
				this.titleStatus.SetNativeSize();
				this.titleSuffix.enabled = false;
			}

			//-------------------------------
			var starList = new List<Transform>();
			// Only children whose names contain "Star" are reused and hidden; other children of
			// the layout are left alone.
			foreach (Transform trans in this.starLayout)
			{
				if (trans.name.Contains("Star"))
				{
					starList.Add(trans);
					trans.gameObject.SetActive(false);
				}
			}
			this.plusIcon.SetActive(false);

			// Shows one star for each point up to max_star_count and shows the plus icon when
			// there are more. Example: max 5 and count 7 show five stars and the plus icon.
			for (int i = 0; i < myRanking.pvp_user.star_count; i++)
			{
				if (myRanking.pvp_user.max_star_count <= i)
				{
					this.plusIcon.SetActive(true);
					break;
				}

				if (i < starList.Count)
				{
					starList[i].gameObject.SetActive(true);
				}
				else
				{
					GameObject star = this.starPreafb.CloneAsChildren(this.starLayout);
					star.transform.localScale = Vector3.one;
					// The clone is named "Star" so the next Setup finds it and reuses it.
					star.name = "Star";
				}
			}

			//-------------------------------
			this.SetTime(scheduleTimer.CurrentTimeLeft);
			//-------------------------------
			if (scheduleTimer.opened)
			{
				this.battleImage.sprite = this.battleSprites[0];
				this.battleImage.SetNativeSize();
				this.battleButton.SetTaboo(false);
			}
			else
			{
				this.battleImage.sprite = this.battleSprites[1];
				this.battleImage.SetNativeSize();
				this.battleButton.SetTaboo(true);
			}

			this.ruleImage.sprite = myRanking.in_event ? this.ruleSprites[1] : this.ruleSprites[0];
		}

		public void SetTime(int time)
		{
			// time is in seconds. Example: 3661 becomes a span of 1 hour, 1 minute and 1 second
			// before formatting.
			TimeSpan span = new TimeSpan(0, 0, time);
			this.scheduleTime.text = span.ToStringView();
		}

		public void OnBattle()
		{
			AreaBattleManager.FSM.SendEvent(Task.EventKey.MatchView);
		}

		public void OnDefense()
		{
			AreaBattleManager.FSM.SendEvent(Task.EventKey.DefenseView);
		}

		public void OnRanking()
		{
			AreaBattleData data = AreaBattleManager.Data;
			// Cached area rank data is cleared only when it belongs to an area other than the
			// current battle area.
			if (data.RankingArea != null && data.RankingArea.id != data.BattleArea.id)
			{
				data.ClearAreaRank();
			}

			AreaBattleManager.FSM.SendEvent(Task.EventKey.AreaRanking);
		}

		public void OnReward()
		{
			AreaBattleManager.FSM.SendEvent(Task.EventKey.Reward);
		}

		public void OnAreaMove()
		{
			AreaBattleManager.FSM.SendEvent(Task.EventKey.AreaList);
		}

		public void OnRule()
		{
			int assetId = AreaBattleManager.Data.MyRanking.rule_image_id;

			SingletonMonoBehaviour<SceneFront>.TryAction(front =>
			{
				front.Leaflet.Show(assetId, "魔界統一戦ルール");
			});
		}
	}
}
