/*
 * Moves the war room into the battle scene through one enumerator, which OnExecute starts and
 * OnUpdate advances once per frame until it finishes. The host first marks the room as loading on
 * the server. Every member then fetches the room again and goes on only if its status reads
 * "LoadStart"; otherwise the task ends. On success, the room, deck, area and quest details are
 * copied into GameData and the tips loading screen runs for the deck leader. The war room UI and
 * assets are then torn down, and the Battle scene loads asynchronously once RootDepth has
 * destroyed everything.
 */
using System.Collections;
using UnityEngine;
using Nordatro;
using Menu;
using Model;
using StringEngine;
using WarRoom;
using WarRoom.UI;

namespace WarRoom.Task
{
    /// <summary>
    /// ルーム開始
    /// </summary>
    public class ActionBattle : WarRoomActionTask
    {
        IEnumerator enumerator;

        protected override string info
        {
            get { return "Battle"; }
        }

        protected override void OnExecute()
        {
            // Advancing once here runs Ready up to its first yield, so the loading overlay and the
            // first API request start in the same frame the task executes.
            enumerator = Ready();
            enumerator.MoveNext();
        }

        protected override void OnUpdate()
        {
            base.OnExecute();

            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }
        }

        IEnumerator Ready()
        {
            SceneFront.TryShowLoading(true, true);

            int roomId = WarRoomManager.State.RoomId;
            int sequence = WarRoomManager.State.DeckSequence;

            if (WarRoomManager.State.IsHost)
            {
                Room_Status status = null;
                ApiCall.UpdateRoomStatus(roomId, "LoadStart", (Room_Status call) => { status = call; });

                while (status == null) { yield return null; }
            }

            Room room = null;
            ApiCall.GetRoom(roomId, (Room call) => { room = call; });

            while (room == null) { yield return null; }

            // A room still matching, or in any other state, stops here before GameData, the tips
            // screen or any teardown is touched.
            if ("LoadStart" != room.status)
            {
                EndAction();
                yield break;
            }

            GameData.QuestRoom = room.id;
            GameData.SelectDeck = sequence;
            GameData.DungeonName = room.area.name;
            GameData.QuestName = room.quest.name;

            UserManager.ScenarioReset();

            var deck = WarRoomManager.Data.UserDecks.FindData(ud => 
            {
                return ud.sequence == sequence;
            });

            // The first weapon of the chosen deck becomes the leader, and the tips loading screen
            // is initialised with that same id.
            int weaponId = deck.user_weapons[0].weapon_id;
            GameData.SelectDeckLeader = weaponId;

            if (SingletonMonoBehaviour<SceneFront>.HasInstance)
            {
                 SceneFront tips = SingletonMonoBehaviour<SceneFront>.Instance;
                tips.TipsLoading.SetActive(true);
                tips.TipsLoading.Init(weaponId);

                while (!tips.TipsLoading.IsCompleted) { yield return null; }
            }

            WarRoomManager.UI.SetActive(false);
            WarRoomManager.Front.SetActive(false);

            var assetClear = WarRoomManager.Asset.Clear();
            while (assetClear.MoveNext()) { yield return null; }

            RootDepth.AllDestroy(() =>
            {
                LoadScene("Battle");
            }); 
        }

        static void LoadScene(string name)
        {
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);
        }
    }
}
