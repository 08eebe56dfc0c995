/*
 * Covers three quest-screen steps, selected by the public type field. List and Setup arrange the
 * panels and the path label synchronously, so the task ends on its first update; Load steps
 * LoadQuest, which ActionMove also drives. LoadQuest registers the move to the area, fetches the
 * user's dungeons and then the quests of the stored dungeon, loads the world map alongside, and
 * stores the results in WarRoomManager.Data. A previously chosen QuestId that is not in the new
 * quest list is reset to 0. Going back from List clears the chosen area.
 */
using System.Collections;
using Nordatro;
using Menu;
using Model;
using StringEngine;
using WarRoom;
using WarRoom.UI;

namespace WarRoom.Task
{
    /// <summary>
    /// クエスト一覧
    /// </summary>
    public class ActionQuest : WarRoomActionTask
    {
        public enum Type
        {
            List,
            Setup,
            Load,
        }

        public Type type = Type.List;

        IEnumerator enumerator;

        protected override string info
        {
            get { return "Quest" + type; }
        }

        protected override void OnExecute()
        {
            base.OnExecute();

            if (type == Type.List)
            {
                QuestList();
            }

            if (type == Type.Setup)
            {
                QuestSetup();
            }

            if (type == Type.Load)
            {
                var areaId = WarRoomManager.State.AreaId;
                enumerator = LoadQuest(areaId);
            }
        }

        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }

            if (enumerator == null)
            {
                EndAction();
            }
        }

        protected override void OnBack()
        {
            if (type == Type.List)
            {
                WarRoomManager.State.AreaId = 0;
            }
        }

        void QuestList()
        {
            // Entering the list drops any earlier quest choice, so the deck screen's path label no
            // longer names an old quest.
            WarRoomManager.State.QuestId = 0;
            SceneFront.TryShowLoading(false, true);
            WarRoomManager.Front.EnableReceiver(false);

            WarRoomManager.UI.Deck.SetActive(false);
            WarRoomManager.UI.Quest.SetActive(true);

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction((manager) => 
            {
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiQuestSelect);
            });

            var areaId = WarRoomManager.State.AreaId;
            var uAreas = WarRoomManager.Data.UserAreas;

            // The path shows the area name only when an area is chosen and area data is loaded;
            // otherwise it is reset.
            if (0 < areaId && !uAreas.IsNullOrEmpty())
            {
                var uArea = uAreas.FindData(ua => ua.area_id == areaId);
                WarRoomManager.UI.Menu.SetPathName(uArea.area.name);
            }
            else
            {
                WarRoomManager.UI.Menu.ResetPathName();
            }
        }

        void QuestSetup()
        {
            var areaId = WarRoomManager.State.AreaId;

            WarRoomManager.UI.WorldMap.SetActive(true);
            WarRoomManager.UI.WorldMap.SetBlur(true);

            WarRoomManager.UI.Quest.SetActive(true);
            WarRoomManager.UI.Quest.Setup(areaId);

            WarRoomManager.UI.Menu.SetActive(true);
            WarRoomManager.UI.Menu.Item.SetActive(true);
            WarRoomManager.UI.Menu.Item.Restart();

            var uAreas = WarRoomManager.Data.UserAreas;
            var uArea = uAreas.FindData(ua => ua.area_id == areaId);
            WarRoomManager.UI.Menu.SetPathName(uArea.area.name);

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction((manager) => { manager.OneLineLog.SetReducedSize(true); });
        }

        public static IEnumerator LoadQuest(int areaId)
        {
            MoveAreaResult result = null;
            // Both requests are sent before any wait so they run together; the move result is
            // awaited first because the chat-area update depends on it.
            ApiCall.MoveArea(areaId, (MoveAreaResult call) => { result = call; });

            UserDungeonList dungeons = null;
            ApiCall.GetUserDungeons(areaId, (UserDungeonList call) => { dungeons = call; });

            while (result == null) { yield return null; }

            // Only an actual change of area replaces the background colour and clears the area
            // chat, so re-entering the same area keeps the chat.
            if (Nordatro.GameData.ChatArea != result.area.id)
            {
                Nordatro.GameData.ChatArea = result.area.id;

                UserManager.bgColor = result.area.color_code.ToColor32();
                Nordatro.SingletonMonoBehaviour<LogChatEngine.ChatManager>.TryAction(chat => chat.ClearType(LogChatEngine.ChatType.Area));
            }

            while (dungeons == null) { yield return null; }

            WarRoomManager.Data.SetUserDungeon(dungeons);
            var uDungeon = WarRoomManager.Data.UserDungeon;

            UserQuestList quests = null;
            // The quest request needs the stored dungeon's id, so it waits for the dungeon list;
            // the map load runs while this request is pending.
            ApiCall.GetUserQuests(uDungeon.dungeon_id, (UserQuestList call) => { quests = call; });
            
            var loadMap = WarRoomManager.UI.WorldMap.LoadMap();
            while (loadMap.MoveNext()) { yield return null; }

            while (quests == null) { yield return null; }

            WarRoomManager.Data.SetUserQuest(quests);

            var questId = WarRoomManager.State.QuestId;
            // For example, a QuestId of 12 left from another area, with only quests 3 and 4 here,
            // finds no match and is reset to 0.
            var uQuest = quests.user_quests.FindData(uq => uq.quest_id == questId);

            if (uQuest == null)
            {
                WarRoomManager.State.QuestId = 0;
            }
        }
    }
}
