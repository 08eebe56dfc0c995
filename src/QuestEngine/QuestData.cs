/*
 * Holds the quest screen's server data as dictionaries keyed by id, along with the ids the player
 * has selected, and resolves each selection to its record. The Set methods replace a whole table
 * from an API array, while quests are stored separately for each dungeon. The Select properties
 * return null when a table is unset or the id is absent. Clear sets every table to null and every
 * selection to zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Model;

namespace QuestEngine
{
	public class QuestData
	{
		public Dictionary<int, UserArea> UserAreas {
			get;
			private set;
		}

		public Dictionary<int, UserDungeon> UserDungeons {
			get;
			private set;
		}

		/// <summary>
		/// Outer key is the dungeon id and inner key is the quest id.
		/// </summary>
		public Dictionary<int, Dictionary<int, UserQuest>> DungeonUserQuests {
			get;
			private set;
		}

		public Dictionary<int, UserDeck> UserDecks {
			get;
			private set;
		}

		public int SelectAreaId {
			get;
			set;
		}

		public int SelectDungeonId {
			get;
			set;
		}

		public int SelectQuestId {
			get;
			set;
		}

		public int SelectDeckSeq {
			get;
			set;
		}
		
		public UserArea SelectUserArea
		{
			get {
				UserArea result = null;
				if (UserAreas != null) {
					UserAreas.TryGetValue (SelectAreaId, out result);
				}
				return result;
			}
		}

		public UserDungeon SelectUserDungeon
		{
			get {
				UserDungeon result = null;
				if (UserDungeons != null) {
					UserDungeons.TryGetValue (SelectDungeonId, out result);
				}
				return result;
			}
		}

		public UserQuest SelectUserQuest
		{
			get {
				UserQuest result = null;
				// The quest lookup resolves the selected dungeon first and then uses that
				// dungeon's dungeon_id as the outer key.
				UserDungeon selectDungeon = SelectUserDungeon;
				if (DungeonUserQuests != null && selectDungeon != null) {
					// Returns null when SelectDungeonId is missing from UserDungeons or
					// UserDungeons is unset.
					int dungeonId = selectDungeon.dungeon_id;
					if (DungeonUserQuests.ContainsKey (dungeonId)) {
						DungeonUserQuests [dungeonId].TryGetValue (SelectQuestId, out result);
					}
				}
				return result;
			}
		}

		public UserDeck SelectUserDeck
		{
			get {
				UserDeck result = null;
				if (UserDecks != null) {
					UserDecks.TryGetValue (SelectDeckSeq, out result);
				}
				return result;
			}
		}

		public void SetUserAreas (UserArea[] userAreas)
		{
			// Replaces any earlier table. ToDictionary throws on a duplicate area_id or a null
			// array.
			UserAreas = userAreas.ToDictionary (d => d.area_id, d => d);
		}

		public void SetUserDungeons (UserDungeon[] userDungeons)
		{
			UserDungeons = userDungeons.ToDictionary (d => d.dungeon_id, d => d);
		}

		public void SetUserQuests (int dungeonId, UserQuest[] userQuests)
		{
			if (DungeonUserQuests == null) {
				DungeonUserQuests = new Dictionary<int, Dictionary<int, UserQuest>> ();
			}
			// The outer table is created on first use. Only this dungeon's entry is overwritten,
			// so quests stored for other dungeons are kept.
			DungeonUserQuests [dungeonId] = userQuests.ToDictionary (d => d.quest_id, d => d);
		}

		public void SetUserDecks (UserDeck[] userDecks)
		{
			// Keyed by the deck's sequence, which is the key SelectDeckSeq looks up.
			UserDecks = userDecks.ToDictionary (d => d.sequence, d => d);
		}

		public void Clear ()
		{
			UserAreas = null;
			UserDungeons = null;
			DungeonUserQuests = null;
			UserDecks = null;
			SelectAreaId = 0;
			SelectDungeonId = 0;
			SelectQuestId = 0;
			SelectDeckSeq = 0;
		}
	}
}
