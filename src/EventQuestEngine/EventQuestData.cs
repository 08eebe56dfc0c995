/*
 * Holds the server data of the event quest scene keyed by id, together with the ids the player has
 * selected. Tasks read the selected area, dungeon, quest and deck through lookup properties. Each
 * Set method replaces a whole collection from an API array. Clear drops the four collections and
 * resets the selections to 0, but leaves MapData, Advents, Items and loadTime as they are.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EventQuestEngine
{
	public class EventQuestData
	{
		public Dictionary<int, Model.UserArea> UserAreas
		{
			get; private set;
		}
		public Dictionary<int, Model.UserDungeon> UserDungeons
		{
			get; private set;
		}
		public Dictionary<int, Model.UserQuest> UserQuests
		{
			get; private set;
		}
		public Dictionary<int, Model.UserDeck> UserDecks
		{
			get; private set;
		}
		public int SelectAreaId
		{
			get; set;
		}
		public int SelectDungeonId
		{
			get; set;
		}
		public int SelectQuestId
		{
			get; set;
		}
		public int SelectDeckSeq
		{
			get; set;
		}
		public MapData MapData
		{
			get; set;
		}
		/// <summary>
		/// Returns null when UserAreas is not set yet or has no entry for SelectAreaId; the other
		/// Select properties follow the same rule with their own id and collection.
		/// </summary>
		public Model.UserArea SelectUserArea
		{
			get
			{
				Model.UserArea d = null;
				if (UserAreas != null) { UserAreas.TryGetValue(SelectAreaId, out d); }
				return d;
			}
		}
		public Model.UserDungeon SelectUserDungeon
		{
			get
			{
				Model.UserDungeon d = null;
				if (UserDungeons != null) { UserDungeons.TryGetValue(SelectDungeonId, out d); }
				return d;
			}
		}
		public Model.UserQuest SelectUserQuest
		{
			get
			{
				Model.UserQuest d = null;
				if (UserQuests != null) { UserQuests.TryGetValue(SelectQuestId, out d); }
				return d;
			}
		}
		public Model.UserDeck SelectUserDeck
		{
			get
			{
				Model.UserDeck d = null;
				if (UserDecks != null) { UserDecks.TryGetValue(SelectDeckSeq, out d); }
				return d;
			}
		}
		/// <summary>
		/// Holds the time of the last SetUserAreas call, in seconds since startup.
		/// </summary>
		public float loadTime;

		/// <summary>
		/// 開催中の降臨スケジュール (set when the advent list loads, read by the advent list items).
		/// </summary>
		public Model.AdventSchedule[] Advents { get; private set; }

		/// <summary>
		/// イベントアイテムの保有数 (shown by EventItem), set with the quest list of the dungeon;
		/// empty until then.
		/// </summary>
		public Model.ItemQuantity[] Items { get; private set; } = new Model.ItemQuantity[0];

		public void SetAdvents(Model.AdventSchedule[] advents)
		{
			Advents = advents;
		}

		/// <summary>
		/// A null array is stored as an empty one, so readers of Items never see null.
		/// </summary>
		public void SetItems(Model.ItemQuantity[] items)
		{
			Items = items ?? new Model.ItemQuantity[0];
		}

		/// <summary>
		/// The loaded user area of the id, or null.
		/// </summary>
		public Model.UserArea GetUserArea(int areaId)
		{
			Model.UserArea result = null;
			if (UserAreas != null) UserAreas.TryGetValue(areaId, out result);
			return result;
		}

		/// <summary>
		/// The loaded user quest of the id, or null.
		/// </summary>
		public Model.UserQuest GetUserQuest(int questId)
		{
			Model.UserQuest result = null;
			if (UserQuests != null) UserQuests.TryGetValue(questId, out result);
			return result;
		}

		/// <summary>
		/// ToDictionary throws if the array is null or two areas share an area_id. The call also
		/// stamps loadTime, so DeltaLoadTime measures from the latest area list.
		/// </summary>
		public void SetUserAreas(Model.UserArea[] userAreas)
		{
			UserAreas = userAreas.ToDictionary(d => d.area_id, d => d);
			loadTime = Time.realtimeSinceStartup;
		}
		public void SetUserDungeons(Model.UserDungeon[] userDungeons)
		{
			UserDungeons = userDungeons.ToDictionary(d => d.dungeon_id, d => d);
		}
		public void SetUserQuests(Model.UserQuest[] userQuests)
		{
			UserQuests = userQuests.ToDictionary(d => d.quest_id, d => d);
		}
		public void SetUserDecks(Model.UserDeck[] userDecks)
		{
			UserDecks = userDecks.ToDictionary(d => d.sequence, d => d);
		}
		public void SetMapData(MapData mapData)
		{
			this.MapData = mapData;
		}
		/// <summary>
		/// Gives whole seconds since the last SetUserAreas, rounded down: a loadTime of 10.2 and a
		/// current time of 75.9 give 65.
		/// </summary>
		public int DeltaLoadTime()
		{
			return Mathf.FloorToInt(Time.realtimeSinceStartup - loadTime);
		}
		public void Clear()
		{
			UserAreas		= null;
			UserDungeons	= null;
			UserQuests		= null;
			UserDecks		= null;
			SelectAreaId	= 0;
			SelectDungeonId	= 0;
			SelectQuestId	= 0;
			SelectDeckSeq	= 0;
		}
	}
}
