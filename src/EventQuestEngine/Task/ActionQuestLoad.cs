/*
 * Runs the quest-loading step of the event quest flow as a coroutine driven one step per update.
 * OnExecute sets the frame rate to 30, shows the loading screen and creates the QuestLoad
 * enumerator. OnUpdate advances it and ends the action once it completes. QuestLoad fetches the
 * user's dungeons for the selected area and stores them, plus optional map data, in the shared
 * EventQuestScene.Data. It then selects the first dungeon, fetches that dungeon's quests and
 * items, and loads the dungeon background. The loading screen stays up; ActionQuestSetup.OnStop
 * hides it.
 */
using System.Collections;
using UnityEngine;
using Model;
using System.Linq;

namespace EventQuestEngine.Task
{
    public class ActionQuestLoad : EventQuestActionTask
    {
        /// <summary>
        /// Pending load coroutine. Null means no work remains, which is what OnUpdate tests before
        /// ending the action.
        /// </summary>
        private IEnumerator questLoad;

        protected override string info { get { return "QuestLoad"; } }

        protected override void OnExecute()
        {
            Nordatro.Setting.SetFPS(30);
            Nordatro.SceneFront.TryShowLoading(true, true);

            questLoad = QuestLoad();
        }

        protected override void OnUpdate()
        {
            // MoveNext runs the coroutine to its next yield and returns false once it has
            // finished. The field is then cleared, so the action ends on that same update.
            if (questLoad != null && !questLoad.MoveNext())
            {
                questLoad = null;
            }

            if (questLoad == null)
            {
                EndAction();
            }
        }

        /// <summary>
        /// Being static, it reads and writes only EventQuestScene state and uses no task fields.
        /// </summary>
        internal static IEnumerator QuestLoad()
        {
            EventQuestData data = EventQuestScene.Data;

            UserDungeonList userDungeonList = null;
            // The callback fills userDungeonList, and the loop below waits one frame at a time
            // until it is non-null. If the callback never runs, the loop never ends.
            ApiCall.GetUserDungeons(data.SelectAreaId, (call) => { userDungeonList = call; });

            while (userDungeonList == null)
            {
                yield return null;
            }

            data.SetUserDungeons(userDungeonList.user_dungeons);

            MapData mapData = null;
            if (userDungeonList.show_map)
            {
                Vector2 currentPosition = Vector2.zero;
                if (userDungeonList.current_position != null)
                {
                    currentPosition = new Vector2((float)userDungeonList.current_position.x, (float)userDungeonList.current_position.y);
                }

                // A missing previous_position falls back to the current position, so both points
                // are equal. A missing current_position is (0,0).
                Vector2 previousPosition = currentPosition;
                if (userDungeonList.previous_position != null)
                {
                    previousPosition = new Vector2((float)userDungeonList.previous_position.x, (float)userDungeonList.previous_position.y);
                }

                Vector2[] nextPositions;
                if (userDungeonList.next_positions.IsNullOrEmpty())
                {
                    nextPositions = new Vector2[] { };
                }
                else
                {
                    nextPositions = userDungeonList.next_positions.Select(pos => new Vector2((float)pos.x, (float)pos.y)).ToArray();
                }

                // Map data is built only when show_map is set. Otherwise null is stored below.
                mapData = new MapData(userDungeonList.map_texture_id, (float)userDungeonList.current_position_scale, (float)userDungeonList.next_positions_scale, previousPosition, currentPosition, nextPositions);
            }

            data.SetMapData(mapData);
            // This needs at least one user dungeon. The first one becomes the selection, and its
            // quests are requested next.
            data.SelectDungeonId = userDungeonList.user_dungeons[0].dungeon_id;

            // Only a positive scenario_version overwrites the global one. A value of 0 or below
            // keeps the existing value.
            if (0 < userDungeonList.scenario_version)
            {
                Nordatro.GameData.ScenarioVersion = userDungeonList.scenario_version;
            }

            UserQuest[] userQuests = null;
            // Items are stored before userQuests is assigned, so they are already in place when
            // the wait below ends.
            ApiCall.GetUserQuests(data.SelectDungeonId, (call) => { data.SetItems(call.item_quantities); userQuests = call.user_quests; });

            while (userQuests == null)
            {
                yield return null;
            }

            data.SetUserQuests(userQuests);

            // The background id comes from the selected user dungeon. The nested LoadDungeonBG
            // enumerator is stepped here, one frame per step.
            int bgId = data.SelectUserDungeon.dungeon.background_id;
            var load = EventQuestScene.Asset.LoadDungeonBG(bgId);
            while (load.MoveNext())
            {
                yield return null;
            }
        }
    }
}
