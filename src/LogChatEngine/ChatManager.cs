/*
 * Holds the chat system's shared state as a scene singleton: the per-channel message canvases, the
 * FSM owner that drives the action tasks, the queue of outgoing messages, the reload timers and
 * the texture asset. Tasks and UI reach it through static accessors such as UI, Data and the
 * canvas properties, which all go through Instance, so the singleton must exist before they are
 * used. SetCurrentType makes one channel visible, and the setup tasks then fill it. Outgoing text
 * enters through SetMessage and leaves only through ClearPostMessage, so PostMessage stays the
 * same message until its send has finished.
 */
using UnityEngine;
using System;
using LogChatEngine.Task;
using LogChatEngine.UI;
using LegacyNodeCanvas.StateMachines;

namespace LogChatEngine
{
    public class ChatManager : Nordatro.SingletonMonoBehaviour<ChatManager>
    {
        [SerializeField] private FSMOwner owner;
        [SerializeField] private UICanvas uiCanvas;
        [SerializeField] private FrontCanvas frontCanvas;
        [SerializeField] private MessageCanvas worldCanvas;
        [SerializeField] private MessageCanvas areaCanvas;
        [SerializeField] private MessageCanvas guildCanvas;
        [SerializeField] private MessageCanvas spellCanvas;
        [SerializeField] private MessageCanvas noticeCanvas;
        [SerializeField] private MessageCanvas questionCanvas;
        /// <summary>
        /// Channel the player asked for, written by SetType; ConditionType compares it with
        /// CurrentType to decide when to switch channels.
        /// </summary>
        [SerializeField, Space(10)] private ChatType selectType;

        /// <summary>
        /// ChatMessage queues and reads face textures through this; it gets LoadUpdate every frame
        /// and Clear on destroy, so its lifetime follows this component.
        /// </summary>
        private ChatAsset asset = new ChatAsset();

        /// <summary>
        /// Realtime deadline before which CurrentReload refuses a manual reload; it starts at 0, so
        /// the first request is accepted.
        /// </summary>
        private float reloadTime;

        /// <summary>
        /// Set by CurrentReload and by a successful post; ActionInterval ends its wait early while
        /// this is true, and ActionSetup clears it when it stops.
        /// </summary>
        public bool ForceReload { get; set; }

        /// <summary>
        /// Seconds between automatic reloads, overwritten by each fetched list's reload_interval;
        /// ActionInterval raises values below 1 to one second.
        /// </summary>
        public int AutoReloadInterval { get; set; }

        /// <summary>
        /// Seconds between accepted manual reloads; UpdateReloadTime raises 0 or negative values to
        /// one second.
        /// </summary>
        public int ManualReloadInterval { get; set; }

        public ChatType CurrentType { get; set; }

        public ChatType SelectType { get { return selectType; } }

        public bool IsStandby { get { return CurrentType == ChatType.Standby; } }

        /// <summary>
        /// True while a message waits in PostMessages or while ActionMessage is sending one.
        /// </summary>
        public bool IsTransmission { get { return transmission || PostMessage != null; } set { transmission = value; } }

        /// <summary>
        /// Backing flag for IsTransmission, which also reads true whenever the queue is non-empty.
        /// </summary>
        private bool transmission;

        /// <summary>
        /// Messages waiting to be sent, oldest first.
        /// </summary>
        public System.Collections.Generic.Queue<PostMessage> PostMessages { get; private set; } = new System.Collections.Generic.Queue<PostMessage>();

        /// <summary>
        /// The oldest waiting message, or null.
        /// </summary>
        public PostMessage PostMessage { get { return PostMessages.Count > 0 ? PostMessages.Peek() : null; } }

        /// <summary>
        /// Gid of the message the player chose to report; ActionAlert sends it and clears it.
        /// </summary>
        public string AlertMessageGID { get; set; }

        /// <summary>
        /// Serial code to use; ActionSpell sends it and clears it.
        /// </summary>
        public string SerialCode { get; set; }

        private ChatData data = new ChatData();

        /// <summary>
        /// Messages received per channel, for the list views (MessageFilter).
        /// </summary>
        public static ChatData Data { get { return Instance.data; } }

        /// <summary>
        /// ConditionType reads the current state name from this owner.
        /// </summary>
        public static FSMOwner State { get { return Instance.owner; } }

        public static ChatAsset Asset { get { return Instance.asset; } }

        public static UICanvas UI { get { return Instance.uiCanvas; } }

        public static FrontCanvas Front { get { return Instance.frontCanvas; } }

        public static MessageCanvas WorldCanvas { get { return Instance.worldCanvas; } }

        public static MessageCanvas AreaCanvas { get { return Instance.areaCanvas; } }

        public static MessageCanvas GuildCanvas { get { return Instance.guildCanvas; } }

        public static MessageCanvas SpellCanvas { get { return Instance.spellCanvas; } }

        public static MessageCanvas NoticeCanvas { get { return Instance.noticeCanvas; } }

        public static MessageCanvas QuestionCanvas { get { return Instance.questionCanvas; } }

        private void Update()
        {
            asset.LoadUpdate();
        }

        protected override void OnDestroy()
        {
            asset.Clear();
        }

        /// <summary>
        /// Only records the requested channel and does nothing when no manager exists; the state
        /// machine acts on the request through ConditionType.
        /// </summary>
        public static void SetType(ChatType type)
        {
            if (HasInstance)
                Instance.selectType = type;
        }

        /// <summary>
        /// With Standby, every drag handler and canvas is switched off and the receiver is hidden;
        /// any other channel turns on exactly its own pair.
        /// </summary>
        public void SetCurrentType(ChatType type)
        {
            CurrentType = type;

            foreach (TabButton tab in UI.Tabs)
            {
                tab.Select(tab.Type == type);

                // A tab is locked while its id is below 1, for example GuildID 0 gives Lock(true)
                // on the Guild tab.
                if (tab.Type == ChatType.Area)
                    tab.Lock(1 > Nordatro.GameData.ChatArea);

                if (tab.Type == ChatType.Guild)
                    tab.Lock(1 > Nordatro.GameData.GuildID);
            }

            UI.WorldDrag.enabled       = ChatType.World == type;
            UI.AreaDrag.enabled        = ChatType.Area == type;
            UI.GuildDrag.enabled       = ChatType.Guild == type;
            UI.SpellDrag.enabled       = ChatType.Spell == type;
            UI.NoticeDrag.enabled      = ChatType.Notice == type;
            UI.QuestionDrag.enabled    = ChatType.Question == type;

            UI.Receiver.SetActive(ChatType.Standby != type);

            // Each canvas copies its drag handler's flag, so a canvas is active exactly when its
            // drag handler is.
            WorldCanvas.SetActive(UI.WorldDrag.enabled);
            AreaCanvas.SetActive(UI.AreaDrag.enabled);
            GuildCanvas.SetActive(UI.GuildDrag.enabled);
            SpellCanvas.SetActive(UI.SpellDrag.enabled);
            NoticeCanvas.SetActive(UI.NoticeDrag.enabled);
            QuestionCanvas.SetActive(UI.QuestionDrag.enabled);
        }

        /// <summary>
        /// Throttles manual reloads: with ManualReloadInterval 5, a call at time 10 returns true
        /// and sets ForceReload, and calls before time 15 return false.
        /// </summary>
        public bool CurrentReload()
        {
            if (reloadTime < Time.realtimeSinceStartup)
            {
                UpdateReloadTime();

                ForceReload = true;

                return true;
            }

            return false;
        }

        public void UpdateReloadTime()
        {
            // The int interval is converted to float before the clamp.
            float reload = Mathf.Max(1.0f, ManualReloadInterval);

            reloadTime = Time.realtimeSinceStartup + reload;
        }

        /// <summary>
        /// Standby and any other unlisted type clear nothing.
        /// </summary>
        public void ClearType(ChatType type)
        {
            switch (type)
            {
                case ChatType.World: worldCanvas.Clear(); break;
                case ChatType.Area: areaCanvas.Clear(); break;
                case ChatType.Guild: guildCanvas.Clear(); break;
                case ChatType.Spell: spellCanvas.Clear(); break;
                case ChatType.Notice: noticeCanvas.Clear(); break;
                case ChatType.Question: questionCanvas.Clear(); break;
            }
        }

        /// <summary>
        /// Queues a message; it is sent after the ones already waiting.
        /// </summary>
        public void SetMessage(ChatType type, string text, int id = 0, int serial = 0)
        {
            // id becomes sendId, which ActionTransmit passes to the area, guild and spell posts;
            // world and question posts use only the body.
            PostMessages.Enqueue(new PostMessage
            {
                type = type,
                body = text,
                sendId = id,
                serial = serial,
            });
        }

        /// <summary>
        /// Drops the oldest waiting message once it has been sent.
        /// </summary>
        public void ClearPostMessage()
        {
            // An empty queue makes this a no-op, since Queue.Dequeue would throw on an empty
            // queue.
            if (PostMessages.Count > 0)
                PostMessages.Dequeue();
        }
    }
}
