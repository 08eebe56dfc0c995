/*
 * FSM action that opens one chat channel and loads its messages. OnExecute switches the view to
 * the channel, picks that channel's setup coroutine and runs its first step at once, so the input
 * field and label are set and the request is issued in the same frame. OnUpdate steps the
 * coroutine each frame and ends the action when it finishes; OnStop hides the loading indicators
 * and clears ForceReload. Each coroutine passes the canvas's FetchTime when it is positive and
 * null otherwise, waits for the list, then hands it to the canvas and to ChatManager.Data and
 * adopts the server's reload interval.
 */
using System;
using System.Collections;
using UnityEngine;

namespace LogChatEngine.Task
{
    public class ActionSetup : LogChatActionTask
    {
        /// <summary>
        /// Channel this node opens; Standby or any unlisted value gets no coroutine, so the action
        /// ends on its first update.
        /// </summary>
        public ChatType type;

        protected override string info { get { return "Setup [" + type + "]"; } }

        private IEnumerator setup;

        protected override void OnExecute()
        {
            ChatManager.Instance.SetCurrentType(type);

            switch (type)
            {
                case ChatType.World:    setup = SetupWorld();    break;
                case ChatType.Area:     setup = SetupArea();     break;
                case ChatType.Guild:    setup = SetupGuild();    break;
                case ChatType.Spell:    setup = SetupSpell();    break;
                case ChatType.Notice:   setup = SetupNotice();   break;
                case ChatType.Question: setup = SetupQuestion(); break;
                default:                setup = null;            break;
            }

            if (setup != null)
            {
                // The first step runs up to the first yield; if the API callback has already
                // fired, the coroutine may finish here, and the next OnUpdate then ends the
                // action.
                setup.MoveNext();

                // The chosen channel is stored as an int, and only for channels that have a setup
                // coroutine.
                Nordatro.GameData.SelectChatType = (int)type;
            }
        }

        protected override void OnUpdate()
        {
            // The enumerator is nulled in the same frame it finishes, so EndAction follows without
            // an extra frame.
            if (setup != null)
                if (!setup.MoveNext())
                    setup = null;

            if (setup == null)
                EndAction();
        }

        protected override void OnStop()
        {
            // Runs both when setup completes and when the action is interrupted, so loading
            // indicators never stay on.
            Nordatro.SceneFront.TryShowLoading(false, true);

            ChatManager.UI.SetLoading(type, false);
            // Consumes the reload request that led here; left true, it would make the next
            // ActionInterval end immediately.
            ChatManager.Instance.ForceReload = false;

            setup = null;
        }

        #region Message

        private IEnumerator SetupWorld()
        {
            ChatManager.UI.Input.SetActive(true);
            ChatManager.UI.Input.SetName("ワールド", Menu.UserManager.playerName);

            ChatManager.UI.SetArea(null);

            // Captured before the request, so the canvas and Data receive the time the fetch
            // started, not the time it returned.
            int nowTime   = DateTime.Now.UnixTime();
            int fetchTime = ChatManager.WorldCanvas.FetchTime;

            Model.MessageList list = null;

            // A FetchTime of 0 or less sends null instead of a time.
            if (0 < fetchTime)
                ApiCall.GetShoutMessages(fetchTime, data => list = data);
            else
                ApiCall.GetShoutMessages(    null,  data => list = data);

            // Polls once per frame; the action stays in this step until the callback has assigned
            // a list.
            while (list == null)
                yield return null;

            // The server's value replaces the interval the next ActionInterval will wait.
            ChatManager.Instance.AutoReloadInterval = list.reload_interval;
            ChatManager.WorldCanvas.Setup(list, nowTime);
            ChatManager.Data.AddMessage(type, list, nowTime);
        }

        private IEnumerator SetupArea()
        {
            ChatManager.UI.Input.SetActive(true);
            ChatManager.UI.Input.SetName("エリア", Menu.UserManager.playerName);

            int nowTime   = DateTime.Now.UnixTime();
            int fetchTime = ChatManager.AreaCanvas.FetchTime;
            // The area id is read once when setup starts.
            int areaId    = Nordatro.GameData.ChatArea;

            Model.MessageList list = null;

            if (0 < fetchTime)
                ApiCall.GetAreaMessages(areaId, fetchTime, data => list = data);
            else
                ApiCall.GetAreaMessages(areaId,    null,   data => list = data);
            
            while (list == null)
                yield return null;

            ChatManager.Instance.AutoReloadInterval = list.reload_interval;

            // Only the area channel shows a label, taken from the response; the other channels
            // clear it with SetArea(null).
            ChatManager.UI.SetArea(list.area.name);

            ChatManager.AreaCanvas.Setup(list, nowTime);
            ChatManager.Data.AddMessage(type, list, nowTime);
        }

        private IEnumerator SetupGuild()
        {
            ChatManager.UI.Input.SetActive(true);
            ChatManager.UI.Input.SetName("ギルド", Menu.UserManager.playerName);

            ChatManager.UI.SetArea(null);

            int nowTime   = DateTime.Now.UnixTime();
            int fetchTime = ChatManager.GuildCanvas.FetchTime;
            int guildId   = Nordatro.GameData.GuildID;

            Model.MessageList list = null;

            if (0 < fetchTime)
                ApiCall.GetGuildMessages(guildId, data => list = data);
            else
                ApiCall.GetGuildMessages(guildId, data => list = data);

            while (list == null)
                yield return null;

            ChatManager.Instance.AutoReloadInterval = list.reload_interval;
            ChatManager.GuildCanvas.Setup(list, nowTime);
            ChatManager.Data.AddMessage(type, list, nowTime);
        }

        private IEnumerator SetupSpell()
        {
            // The spell channel, like the notice channel, hides the input field.
            ChatManager.UI.Input.SetActive(false);

            ChatManager.UI.SetArea(null);

            int nowTime   = DateTime.Now.UnixTime();
            int fetchTime = ChatManager.SpellCanvas.FetchTime;

            Model.MessageList list = null;

            if (0 < fetchTime)
                ApiCall.GetSerialMessages(fetchTime, data => list = data);
            else
                ApiCall.GetSerialMessages(    null,  data => list = data);

            while (list == null)
                yield return null;

            ChatManager.Instance.AutoReloadInterval = list.reload_interval;
            ChatManager.SpellCanvas.Setup(list, nowTime);
            ChatManager.Data.AddMessage(type, list, nowTime);
        }

        private IEnumerator SetupNotice()
        {
            ChatManager.UI.Input.SetActive(false);

            ChatManager.UI.SetArea(null);

            int nowTime   = DateTime.Now.UnixTime();
            int fetchTime = ChatManager.NoticeCanvas.FetchTime;

            Model.MessageList list = null;

            if (0 < fetchTime)
                ApiCall.GetPrivateMessages(fetchTime, data => list = data);
            else
                ApiCall.GetPrivateMessages(    null,  data => list = data);

            while (list == null)
                yield return null;

            ChatManager.Instance.AutoReloadInterval = list.reload_interval;
            ChatManager.NoticeCanvas.Setup(list, nowTime);
            ChatManager.Data.AddMessage(type, list, nowTime);
        }

        private IEnumerator SetupQuestion()
        {
            ChatManager.UI.Input.SetActive(true);
            ChatManager.UI.Input.SetName("質問", Menu.UserManager.playerName);

            ChatManager.UI.SetArea(null);

            int nowTime   = DateTime.Now.UnixTime();
            int fetchTime = ChatManager.QuestionCanvas.FetchTime;

            Model.MessageList list = null;

            if (0 < fetchTime)
                ApiCall.GetQuestionMessages(fetchTime, data => list = data);
            else
                ApiCall.GetQuestionMessages(    null, data => list = data);

            while (list == null)
                yield return null;

            ChatManager.Instance.AutoReloadInterval = list.reload_interval;
            ChatManager.QuestionCanvas.Setup(list, nowTime);
            ChatManager.Data.AddMessage(type, list, nowTime);
        }

        #endregion
    }
}
