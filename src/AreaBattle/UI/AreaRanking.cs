/*
 * Ranking panel for one area. It sizes the reuse scroll to the area rank list and hooks each row's
 * drag handling to the scroll view. The header is filled from the ranking area, and the buttons
 * send state machine events.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace AreaBattle.UI
{
	public class AreaRanking : MonoBehaviour
	{
		[SerializeField]
		private ReuseScroll reuseScroll;
		[SerializeField]
		private Text areaName;
		[SerializeField]
		private Text areaRate;
		[SerializeField]
		private Text areaRule;

		public ReuseScroll Scroll
		{
			get
			{
				return this.reuseScroll;
			}
		}

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void Setup()
		{
			AreaBattleData data = AreaBattleManager.Data;

			this.reuseScroll.InitPanel();
			this.reuseScroll.Setup(data.AreaRanks.Length, 0);

			AreaRankingParts parts;
			foreach (RectTransform rect in this.reuseScroll.ListItems)
			{
				parts = rect.GetComponent<AreaRankingParts>();
				parts.SetScrollView(this.reuseScroll.ScrollView);
			}

			this.areaName.text = data.RankingArea.name;
			// The format always shows one decimal and at most six. Example: 2 shows as "2.0" and
			// 1.25 as "1.25".
			this.areaRate.text = data.RankingArea.score_scale.ToString("0.0#####");
			this.areaRule.text = data.RankingArea.battle_rule_description;
		}

		public void OnTotalRanking()
		{
			AreaBattleManager.FSM.SendEvent(Task.EventKey.TotalRanking);
		}

		public void OnAreaMove()
		{
			AreaBattleManager.FSM.SendEvent(Task.EventKey.AreaList);
		}
	}
}
