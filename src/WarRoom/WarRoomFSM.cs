/*
 * Wraps a NodeCanvas FSMOwner so war-room code can read the current state name, raise events, and
 * read or write the state machine's blackboard through typed properties. Each property maps one
 * blackboard key, so a value set here is what the graph's tasks read, and the other way round.
 * SetRoll turns a RoleType into the is_host and is_limited flags, RoomClose leaves the current
 * room on the server, and Clear zeroes the selection keys.
 */
using System.Collections.Generic;
using UnityEngine;
using NodeCanvas.StateMachines;
using NodeCanvas.Framework;
using Model;

namespace WarRoom
{
    public class WarRoomFSM : MonoBehaviour
    {
        [SerializeField] private FSMOwner owner;

        public bool IsStandby { get { return owner.currentStateName == "Standby"; } }
        /// <summary>
        /// True only while the machine is in the "Guest" state and the is_host flag has already
        /// been set.
        /// </summary>
        public bool GuestToHost { get { return owner.currentStateName == "Guest" && IsHost; } }

        public bool IsHost
        {
            get { return owner.blackboard.GetValue<bool>("is_host"); }
            set { owner.blackboard.SetValue("is_host", value); }
        }

        public bool IsLimited
        {
            get { return owner.blackboard.GetValue<bool>("is_limited"); }
            set { owner.blackboard.SetValue("is_limited", value); }
        }

        public int UnlockId
        {
            get { return owner.blackboard.GetValue<int>("unlock_id"); }
            set { owner.blackboard.SetValue("unlock_id", value); }
        }
        public int AreaId
        {
            get { return owner.blackboard.GetValue<int>("area_id"); }
            set { owner.blackboard.SetValue("area_id", value); }
        }
        public int QuestId
        {
            get { return owner.blackboard.GetValue<int>("quest_id"); }
            set { owner.blackboard.SetValue("quest_id", value); }
        }
        public int DeckSequence
        {
            get { return owner.blackboard.GetValue<int>("deck_sequence"); }
            set { owner.blackboard.SetValue("deck_sequence", value); }
        }

        public int RoomId
        {
            get { return owner.blackboard.GetValue<int>("room_id"); }
            set { owner.blackboard.SetValue("room_id", value); }
        }
        public string RoomNumber
        {
            get { return owner.blackboard.GetValue<string>("room_number"); }
            set { owner.blackboard.SetValue("room_number", value); }
        }
        public bool SeniorBattle
        {
            get { return owner.blackboard.GetValue<bool>("senior_battle"); }
            set { owner.blackboard.SetValue("senior_battle", value); }
        }

        public List<int> SearchAreaIds
        {
            get { return owner.blackboard.GetValue<List<int>>("search_area_ids"); }
            set { owner.blackboard.SetValue("search_area_ids", value); }
        }
        public string SearchAreaName
        {
            get { return owner.blackboard.GetValue<string>("search_area_name"); }
            set { owner.blackboard.SetValue("search_area_name", value); }
        }
        public int StampId
        {
            get { return owner.blackboard.GetValue<int>("stamp_id"); }
            set { owner.blackboard.SetValue("stamp_id", value); }
        }

        /// <summary>
        /// Host roles set is_host, Friend roles set is_limited. Any other role, such as None,
        /// matches no case and leaves both flags as they were.
        /// </summary>
        public void SetRoll(RoleType role)
        {
            switch (role)
            {
                case RoleType.FreeHost:
                    IsHost = true;
                    IsLimited = false;
                    break;
                case RoleType.FreeGuest:
                    IsHost = false;
                    IsLimited = false;
                    break;
                case RoleType.FriendHost:
                    IsHost = true;
                    IsLimited = true;
                    break;
                case RoleType.FriendGuest:
                    IsHost = false;
                    IsLimited = true;
                    break;
            }
        }

        public void RoomClose()
        {
            // A room id above 0 means a room is joined. The quit request is sent without waiting
            // for its result, and the ids are zeroed at once, so a second call does nothing.
            if (0 < RoomId)
            {
                ApiCall.QuitRoom(RoomId, _ => { });
                RoomId = 0;
                StampId = 0;
            }
        }

        public void SendEvent(Task.EventKey key)
        {
            // The key goes out as the event value, with an empty event name.
            owner.SendEvent(string.Empty, key);
        }

        /// <summary>
        /// Resets the area, quest, deck, room, search and stamp keys; the role flags, unlock_id,
        /// room_number and senior_battle keep their values.
        /// </summary>
        public void Clear()
        {
            AreaId = 0;
            AreaId = 0;
            QuestId = 0;
            DeckSequence = 0;
            RoomId = 0;
            SearchAreaIds = null;
            SearchAreaName = null;
            StampId = 0;
        }
    }
}
