/*
 * Holds the war-room data taken from API responses: each Set method stores the arrays of a
 * response list object, and the getters look values up in what was stored. Areas are re-sorted by
 * their sequence when they arrive. Rooms are kept twice: as an id-to-room dictionary and as the id
 * order of the response, so CreateRoomList can rebuild RoomSortIds with or without a guild-hosting
 * filter. SetRoom has to run before CreateRoomList or GetRoom, and SetUserQuest before
 * GetItemCount. Clear drops every stored reference and resets the load timer.
 */
using Model;
using Nordatro;
using WarRoom.Task;
using System;
using System.Linq;
using WarRoom;
using System.Collections.Generic;
using UnityEngine;

namespace WarRoom
{
    public class WarRoomData
    {
        public UserArea[] UserAreas { get; private set; }
        public UserDungeon UserDungeon { get; private set; }
        public UserQuest[] UserQuests { get; private set; }
        public AdventSchedule[] Advents { get; private set; }
        public UserDeck[] UserDecks { get; private set; }
        public ItemQuantity[] Items { get; private set; }
        public Stamp[] Stamps { get; private set; }
        public int[] RoomSortIds { get; private set; }
        /// <summary>
        /// Whole seconds since the last SetUserArea call, floored; e.g. loaded at 10.2 s and read
        /// at 13.9 s gives 3. After Clear the base is 0, so it counts from startup.
        /// </summary>
        public int LoadDeltaTime { get { return Mathf.FloorToInt(Time.realtimeSinceStartup - loadTime); } }
        private float loadTime;

        public void SetUserArea(UserAreaList list)
        {
            loadTime = Time.realtimeSinceStartup;
            // The response array itself is stored, so the sort below reorders it in place.
            UserAreas = list.user_areas;

            // エリアインデックスごとに並び替える
            Array.Sort(UserAreas, (UserArea a, UserArea b) => { return a.area.sequence.CompareTo(b.area.sequence); });
        }
        public void SetUserDungeon(UserDungeonList list)
        {
            // Only the first dungeon of the response is kept. An empty list leaves the previous
            // UserDungeon in place, and a non-positive scenario version leaves the global value
            // unchanged.
            if (0 < list.user_dungeons.Length)
                UserDungeon = list.user_dungeons[0];
            if (0 < list.scenario_version)
                GameData.ScenarioVersion = list.scenario_version;
        }
        public void SetUserQuest(UserQuestList list)
        {
            Items = list.item_quantities;
            UserQuests = list.user_quests;
        }
        public void SetAdventSchedule(AdventScheduleList list)
        {
            Advents = list.advent_schedules;
        }
        public void SetUserDeck(UserDeckList list)
        {
            UserDecks = list.user_decks;
        }

        private int[] roomIndexes;
        private Dictionary<int, Room> rooms;
        public void SetRoom(RoomList list)
        {
            // The response order is kept apart from the dictionary, whose order is not guaranteed;
            // ToDictionary throws on a duplicate room id.
            roomIndexes = (from room in list.rooms select room.id).ToArray();
            rooms = list.rooms.ToDictionary(room => room.id);
        }
        public void CreateRoomList(bool guildMember)
        {
            // Ids are walked in response order; with guildMember set, only rooms flagged
            // guild_member_hosting remain, e.g. ids 5, 2, 9 with only 2 flagged gives [2].
            var query = from id in roomIndexes select rooms[id];
            if (guildMember)
                query = query.Where(room => room.guild_member_hosting);
            RoomSortIds = (from room in query select room.id).ToArray();
        }
        public Room GetRoom(int id)
        {
            return rooms.TryGetValue(id);
        }

        public int GetItemCount(int itemId)
        {
            var find = Array.Find(Items, i => i.item_id == itemId);
            // -1 marks an item id missing from Items, which keeps it apart from a real quantity of
            // 0.
            return find == null ? -1 : find.quantity;
        }

        public void SetStamp(Stamp[] stamps)
        {
            Stamps = stamps;
        }
        public Stamp GetStamp(int id)
        {
            return Stamps.FindData(s => s.id == id);
        }

        public void Clear()
        {
            UserAreas = null;
            UserDungeon = null;
            UserQuests = null;
            Advents = null;
            UserDecks = null;
            Items = null;

            rooms = null;
            roomIndexes = null;
            RoomSortIds = null;

            loadTime = 0;
            Stamps = null;
        }
    }
}
