/*
 * Holds the server model data the area battle screens read, together with the ids the player has
 * selected. Each response is stored through its Set method, and some setters also fill derived
 * fields such as the battle area, dates and the default defense plan id. The timer is static, so
 * it belongs to the type rather than to one instance.
 */
using UnityEngine;
using Model;
using System;

namespace AreaBattle
{
	//--------------------------------------
	// Area Battle Data
	//--------------------------------------
	public class AreaBattleData
	{
		/// <summary>
		/// Static, so it is replaced both by UpdateTimer and by SetMyRanking and keeps its value
		/// through Clear.
		/// </summary>
		private static Timer timer;

		//--------------------------------------
		// Model Data
		//--------------------------------------
		private Area battleArea;
		private Area rankingArea;
		private MyRanking myRanking;
		private PvpTargetUser targetUser;
		private RankingUser[] totalRanks;
		private RankingUser[] areaRanks;
		private Champion[] firstRanks;
		private DefensePlan[] defensePlans;
		private PvpRankingReward[] rankingRewards;

		//--------------------------------------
		// Data
		//--------------------------------------
		public static Timer Timer { get { return timer; } }
		public Area BattleArea { get { return battleArea; } } 
		public Area RankingArea { get { return rankingArea; } }
		public MyRanking MyRanking { get { return myRanking; } }
		public PvpTargetUser TargetUser { get { return targetUser; } }
		public RankingUser[] TotalRanks { get { return totalRanks; } }
		public RankingUser[] AreaRanks { get { return areaRanks; } }
		public Champion[] FirstRanks { get { return firstRanks; } }
		public DefensePlan[] DefensePlans { get { return defensePlans; } }
		public PvpRankingReward[] RankingRewards { get { return rankingRewards; } }
		public Area[] Areas { get; set; }
		public int SelectAreaId { get; set; }
		public int SelectDefenseId { get; set; }
		public int SelectUserId { get; set; }
		/// <summary>
		/// 統一戦で使えるアイテム (fetched once by ActionItem) and the ids picked on the item panel.
		/// </summary>
		public Model.UserItem[] UserItems { get; private set; }
		/// <summary>
		/// The list itself is returned and never replaced, so callers add and remove selected item
		/// ids in place.
		/// </summary>
		public System.Collections.Generic.List<int> SelectItemIds { get { return selectItemIds; } }
		private System.Collections.Generic.List<int> selectItemIds = new System.Collections.Generic.List<int>();

		public void SetUserItems(Model.UserItem[] items)
		{
			UserItems = items;
		}

		public string TotalRankDate { get; private set; }
		public string AreaRankDate { get; private set; }
		/// <summary>
		/// Looks up the plan whose id equals SelectDefenseId, which SetDefensePlans sets to the
		/// server's current plan; gives null if no plans are stored or none matches.
		/// </summary>
		public DefensePlan CurrentDefensePlan
		{
			get
			{
				return defensePlans == null ? null : Array.Find(defensePlans, 
					(d) => d.id == SelectDefenseId);
			}
		}

		public static void UpdateTimer(bool open, int time)
		{
			timer = new Timer(open, time);
		}

		public void SetMyRanking(MyRanking data)
		{
			myRanking = data;
			// The battle area comes from the ranking response rather than from a separate call.
			battleArea = data.area;
			timer = new Timer(data.pvp_open, data.pvp_time_left);
		}

		public void ClearMyRanking()
		{
			myRanking = null;
			battleArea = null;
		}

		public void SetTargetUser(PvpTargetUser data)
		{
			targetUser = data;
		}

		public void SetTotalRanks(Ranking data)
		{
			totalRanks = data.ranking_users;
			TotalRankDate = data.date;
		}

		public void SetAreaRanks(Ranking data)
		{
			rankingArea = data.area;
			areaRanks = data.ranking_users;
			AreaRankDate = data.date;
		}

		public void ClearAreaRank()
		{
			rankingArea = null;
			areaRanks = null;
			AreaRankDate = null;
		}

		public void SetRankingArea(int areaId)
		{
			// Requires Areas to be set first, because Array.Find throws on a null array; gives
			// null if no area has that id.
			rankingArea = Array.Find(Areas, (area) => area.id == areaId);
		}

		public void SetFirstRanks(ChampionList data)
		{
			firstRanks = data.champions;
		}

		public void SetDefensePlans(DefensePlanList data)
		{
			SelectDefenseId = data.current_defense_plan_id;
			defensePlans = data.defense_plans;
		}

		public void SetRankingRewards(PvpRankingReward[] rewards)
		{
			rankingRewards = rewards;
		}

		/// <summary>
		/// Only the model references are reset; Areas, the selected ids, UserItems, the rank dates
		/// and the timer keep their values.
		/// </summary>
		public void Clear()
		{
			myRanking = null;
			targetUser = null;
			battleArea = null;
			rankingArea = null;
			areaRanks = null;
			firstRanks = null;
			totalRanks = null;
			defensePlans = null;
			rankingRewards = null;
		}
	}
}
