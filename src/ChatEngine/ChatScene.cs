/*
 * Root of the chat screen: a scene singleton that owns the chat camera, the five tab views, the
 * message form, the message prefabs and the shared texture loader. LoadStart fills the prefab and
 * view maps and, if the status scene exists, tells it to go to standby. SetEnable shows or hides
 * the screen: enabling hides every view and switches to the initial tab, and disabling cleans up
 * every view. Update pumps the texture loader each frame, and views and rows call back into this
 * object to build camera scrolls and popups.
 */
namespace ChatEngine
{
    using System.Collections.Generic;
    using Nordatro;
    using UnityEngine;
    using Global.UI;
    using TypeTab = Tab.Type;

    public class ChatScene : SingletonMonoBehaviour<ChatScene>, ISceneRootEnable
    {
        [SerializeField]
        private GameObject cameraObject;
        [SerializeField]
        private GameObject container;
        [SerializeField]
        private MegaphoneView megaphoneView;
        [SerializeField]
        private ChatView chatView;
        [SerializeField]
        private PrayView prayView;
        [SerializeField]
        private ActionView actionView;
        [SerializeField]
        private NewsView newsView;
        [SerializeField]
        private MessageForm messageForm;

        [SerializeField]
        private GameObject popupParent;

        [SerializeField]
        private GameObject messagePrefab;
        [SerializeField]
        private GameObject messageWithWeaponPrefab;
        [SerializeField]
        private GameObject myMessagePrefab;
        [SerializeField]
        private GameObject mochiMessagePrefab;
        [SerializeField]
        private GameObject infoMessagePrefab;
        [SerializeField]
        private GameObject cheeredNoLinkMessagePrefab;
        [SerializeField]
        private GameObject cameraScrollPrefab;

        [SerializeField]
        private TypeTab initialTabType;
        public TypeTab InitialTabType { get { return initialTabType; } set { initialTabType = value; } }
        public ChatView ChatView { get { return chatView; } }

        private ChatAsset chatAsset = new ChatAsset();

        /// <summary>
        /// Maps each message type to its row prefab. ChatCameraScroll looks rows up here, so Setup
        /// must run before any message is shown.
        /// </summary>
        public Dictionary<Message.Type, GameObject> Prefabs = new Dictionary<Message.Type, GameObject>();
        /// <summary>
        /// Maps each tab type to its view; SwitchTab throws for a type missing from this map.
        /// </summary>
        private Dictionary<TypeTab, ViewBase> Views = new Dictionary<TypeTab, ViewBase>();

        /// <summary>
        /// Always reports ready.
        /// </summary>
        public bool IsReady { get { return true; } }

        public ViewBase CurrentView { get; set; }

        public MessageForm Form { get { return messageForm; } }

        public Camera camera { get { return cameraObject.GetComponent<Camera>(); } }

        public ChatAsset Asset { get { return chatAsset; } }

        public void LoadStart()
        {
            // Setup has to run before SetEnable(true), because enabling switches tabs through the
            // Views map.
            Setup();
            StatusEnd();
        }

        private void Setup()
        {
            Prefabs[Message.Type.Normal] = messagePrefab;
            Prefabs[Message.Type.WithWeapon] = messageWithWeaponPrefab;
            Prefabs[Message.Type.Mine] = myMessagePrefab;
            Prefabs[Message.Type.Mochi] = mochiMessagePrefab;
            Prefabs[Message.Type.Info] = infoMessagePrefab;
            Prefabs[Message.Type.CheeredNoLink] = cheeredNoLinkMessagePrefab;

            Views[TypeTab.Megaphone] = megaphoneView;
            Views[TypeTab.Chat] = chatView;
            Views[TypeTab.Pray] = prayView;
            Views[TypeTab.Action] = actionView;
            Views[TypeTab.News] = newsView;
        }

        private void StatusEnd()
        {
            // The status scene may not exist, so its instance is checked before use.
            var statusScene = SingletonMonoBehaviour<StatusEngine.StatusSceneManager>.DoesInstanceExist();
            if (statusScene)
            {
                statusScene.startFlag = false;
                statusScene.SendEvent(StatusEngine.StatusSceneManager.SceneSendKey.Standby);
            }
        }

        public void SetEnable(bool value)
        {
            MakenLog.Debug("Chat SetEnable " + value);
            cameraObject.SetActive(value);
            container.SetActive(value);

            // Texture loading follows visibility: queued textures wait while the screen is hidden.
            chatAsset.LoadEnable(value);

            if (value)
            {
                // CurrentView is set first because SwitchTab hides the current view before showing
                // the new one. Every view is then hidden, so only the initial tab ends up shown.
                CurrentView = megaphoneView;
                foreach (var pair in Views) pair.Value.Hide();

                SwitchTab(initialTabType);

                // The tutorial popup and header changes are applied only when those singletons
                // exist.
                var sceneFront = BattleEngine.SingletonMonoBehaviour<SceneFront>.Instance;
                if (sceneFront)
                {
                    sceneFront.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_chat);
                }

                var uiManager = SingletonMonoBehaviour<Global.UI.Manager>.DoesInstanceExist();
                if (uiManager)
                {
                    uiManager.HeaderButton.ActiveLabel(HeaderLabel.Home);
                    uiManager.HeaderText.ShowPubArea();
                }
            }
            else
            {
                // On disable every view cleans up, not just the current one.
                foreach (var pair in Views) pair.Value.CleanUp();
            }
        }

        #region chat
        void Update()
        {
            // chatAsset is set to null in OnDestroy, so the loader is stepped only while it
            // exists.
            if (chatAsset != null) chatAsset.Load();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unloads the cached textures before the loader is dropped.
            chatAsset.Clear();
            chatAsset = null;
        }
        #endregion

        public void CleanUPChatView()
        {
            chatView.DestroyChild();
        }

        public void SwitchTab(TypeTab type)
        {
            // CurrentView must be non-null here; SetEnable(true) sets it before the first switch.
            CurrentView.Hide();

            CurrentView = Views[type];
            CurrentView.Show();
        }

        public ChatCameraScroll CreateCameraScroll(GameObject parent)
        {
            // Each call instantiates a new camera scroll under the given parent and returns its
            // component.
            var cameraScrollObject = NGUITools.AddChild(parent, cameraScrollPrefab);
            cameraScrollObject.SetActive(true);
            return cameraScrollObject.GetComponent<ChatCameraScroll>();
        }

        public GameObject CreatePopup(GameObject prefab)
        {
            // Popups are placed under the shared popup parent, and the caller keeps the returned
            // object.
            return NGUITools.AddChild(popupParent, prefab);
        }
    }
}
