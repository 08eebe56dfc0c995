/*
 * Runs in one of two modes chosen by the public type field before the task executes. Load fetches
 * the user's decks while the world map loads, stores them in WarRoomManager.Data and then loads
 * the deck assets; OnUpdate steps that enumerator and ends the task when it finishes. Show
 * rearranges the panels synchronously to display the deck list, so its enumerator stays null and
 * the first OnUpdate ends the task. Going back from Show clears the host's quest choice, or sends
 * a guest to the home multi-entry page.
 */
using System.Collections;
using Nordatro;
using Model;
using StringEngine;
using WarRoom;
using WarRoom.UI;

namespace WarRoom.Task
{
    /// <summary>
    /// デッキ一覧
    /// </summary>
    public class ActionDeck : WarRoomActionTask
    {
        public enum Type
        {
            Load,
            Show,
        }

        public Type type = Type.Load;

        IEnumerator enumerator;

        protected override string info
        {
            get { return "Deck" + type; }
        }

        protected override void OnExecute()
        {
            base.OnExecute();

            if (type == Type.Load)
            {
                // Not advanced here, so the deck request and the map load only begin on the first
                // OnUpdate.
                enumerator = LoadDeck();
            }

            if (type == Type.Show)
            {
                ShowDeck();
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
            if (type == Type.Show)
            {
                if (WarRoomManager.State.IsHost)
                {
                    WarRoomManager.State.QuestId = 0;
                }
                else
                {
                    HomeEngine.HomeScene.PageType = HomeEngine.HomeScene.Type.MultiEntry;
                    SceneManager.TrySendEvent(SceneSendKey.Home);
                }
            }
        }

        IEnumerator LoadDeck()
        {
            SceneFront.TryShowLoading(true, true);

            UserDeckList list = null;
            // The deck request goes out before the map load, so the two proceed together; the null
            // wait afterwards covers a reply that arrives after the map is done.
            ApiCall.GetUserDecks((UserDeckList call) => { list = call; });
            var loadMap = WarRoomManager.UI.WorldMap.LoadMap();
            while (loadMap.MoveNext()) { yield return null; }

            while (list == null) { yield return null; }

            WarRoomManager.Data.SetUserDeck(list);
            // Deck assets are loaded from the list just stored, so this step has to follow
            // SetUserDeck.
            var loadAsset = WarRoomManager.Asset.LoadDeckAsset(list.user_decks);
            while (loadAsset.MoveNext()) { yield return null; }
        }

        void ShowDeck()
        {
            SceneFront.TryShowLoading(false, true);

            WarRoomManager.UI.Room.SetActive(false);
            WarRoomManager.UI.Quest.SetActive(false);
            WarRoomManager.UI.Lobby.SetActive(false);
            WarRoomManager.UI.Search.SetActive(false);

            WarRoomManager.UI.Menu.SetActive(true);
            WarRoomManager.UI.Menu.Item.SetActive(true);
            WarRoomManager.UI.Menu.Item.Restart();

            WarRoomManager.UI.WorldMap.SetActive(true);
            WarRoomManager.UI.WorldMap.SetBlur(true);

            WarRoomManager.UI.Deck.SetActive(true);
            WarRoomManager.UI.Deck.Setup();

            // パス

            var questId = WarRoomManager.State.QuestId;
            var uQuests = WarRoomManager.Data.UserQuests;

            // The path label names the selected quest only when QuestId is positive and quest data
            // exists; with QuestId 0 or no quests, it is reset.
            if (0 < questId && !uQuests.IsNullOrEmpty())
            {
                var uQuest = uQuests.FindData(uq => uq.quest_id == questId);
                WarRoomManager.UI.Menu.SetPathName(uQuest.quest.name);
            }
            else
            {
                WarRoomManager.UI.Menu.ResetPathName();
            }

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction((manager) => 
            {
                // Hosts get the recruit-submit header tip and guests the entry-submit tip.
                if (WarRoomManager.State.IsHost)
                {
                    manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiSubmitRecruit);
                }
                else
                {
                    manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiSubmitEntry);
                }

                manager.OneLineLog.SetReducedSize(true);
            });
        }
    }
}
