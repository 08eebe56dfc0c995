/*
 * Holds the multi-quest scene's loaded areas, dungeons, quests and decks, each keyed by its id or
 * sequence, along with the ids the player has selected. The Select... getters look up the selected
 * id in its dictionary and return null when nothing is loaded or the id is missing, while their
 * setters store only the object's key. SetUserAreas also stamps loadTime, so DeltaLoadTime gives
 * whole seconds since areas were last loaded. Clear drops all four lists and zeroes the area,
 * dungeon, quest and deck selections, leaving the room values untouched.
 */
using Nordatro;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Model;

namespace MultiQuestEngine {
	public class MultiQuestData {
		/// <summary>
		/// Written only by SetUserAreas; until then it stays 0, so DeltaLoadTime counts from
		/// startup.
		/// </summary>
		public float loadTime;

		public Dictionary<int, UserArea> UserAreas{get; private set;}
		public Dictionary<int, UserDungeon> UserDungeons{get; private set;}
		public Dictionary<int, UserQuest> UserQuests{get; private set;}
		public Dictionary<int, UserDeck> UserDecks{get; private set;}

		public int SelectAreaId{get; set;}
		public int SelectDungeonId{get; set;}
		public int SelectQuestId{get; set;}
		public int SelectDeckSeq{get; set;}
		public int SelectRoomId{get; set;}
		public int SelectRoomNumber{get; set;}

		public UserArea SelectUserArea {
			get{ 
				UserArea area = null;
				if(UserAreas != null){
					UserAreas.TryGetValue(SelectAreaId, out area);
				}
				return area; 
			}
			// Dereferences value, so assigning null throws; only area_id is kept, and the getter
			// re-resolves it from UserAreas.
			set{ SelectAreaId = value.area_id; }
		}
		public UserDungeon SelectUserDungeon {
			get{
				UserDungeon dungeon = null;
				if(UserDungeons != null){
					UserDungeons.TryGetValue(SelectDungeonId, out dungeon);
				}
				return dungeon; 
			}
			set{ SelectDungeonId = value.dungeon_id; }
		}
		public UserQuest SelectUserQuest {
			get{
				UserQuest quest = null;
				if(UserQuests != null){
					UserQuests.TryGetValue(SelectQuestId, out quest);
				}
				return quest; 
			}
			set{ SelectQuestId = value.quest_id; }
		}
		public UserDeck SelectUserDeck {
			get{ 
				UserDeck deck = null;
				if(UserDecks != null){
					UserDecks.TryGetValue(SelectDeckSeq, out deck);
				}
				return deck; 
			}
			set{ SelectDeckSeq = value.sequence; }
		}

		public void SetUserAreas(UserArea[] userAreas){
			// ToDictionary throws on a null array or a duplicate area_id.
			UserAreas = userAreas.ToDictionary(d => d.area_id, d => d);
			loadTime = Time.realtimeSinceStartup;
		}

		public void SetUserDungeons(UserDungeon[] userDungeons){
			UserDungeons = userDungeons.ToDictionary(d => d.dungeon_id, d => d);
		}

		public void SetUserQuests(UserQuest[] userQuests){
			UserQuests = userQuests.ToDictionary(d => d.quest_id, d => d);
		}

		public void SetUserDecks(UserDeck[] userDecks){
			// Keyed by sequence, the same key SelectDeckSeq and GameData.QuestDeckSelect use.
			UserDecks = userDecks.ToDictionary(d => d.sequence, d => d);
		}

		public int DeltaLoadTime(){
			// Example: loaded at 10.2 s and now 13.9 s gives 3.7, floored to 3.
			return Mathf.FloorToInt(Time.realtimeSinceStartup - loadTime);
		}

		public void Clear(){
			UserAreas = null;
			UserDungeons = null;
			UserQuests = null;
			UserDecks = null;

			SelectAreaId = 0;
			SelectDungeonId = 0;
			SelectQuestId = 0;
			SelectDeckSeq = 0;
		}
	}
}
