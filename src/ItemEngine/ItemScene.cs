/*
 * Scene root for the item screen, giving other components access to the icon UI, weapon list UI,
 * general UI and sort settings. LoadStart clears isReady and raises the inherited startFlag.
 * LoadFinish hides loading and sets isReady, which ItemAction polls before switching scenes.
 * ItemSceneCondition is a graph condition that never passes on its own polling and succeeds only
 * when a custom event named after its key arrives.
 */
using Nordatro;
using Menu.NC;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;

namespace ItemEngine
{
    public class ItemScene : SceneManager<ItemScene>,ISceneRootEnable
    {
        [SerializeField] private ItemIconUI iconUi;
        [SerializeField] private WeaponListUI weaponUi;
        [SerializeField] private GeneralUI generalUi;
        [SerializeField] private WeaponSort sort;
        [SerializeField] private bool isReady;
        [SerializeField] private bool isEnable;
        private string notUsableErrorMessage;

        public WeaponSort Sort
        {
            get { return sort; }
        }

        public string NotUsableErrorMessage
        {
            get { return notUsableErrorMessage; }
            set { notUsableErrorMessage = value; }
        }

        public bool IsReady
        {
            get { return isReady; }
        }

        public bool IsEnable
        {
            get { return isEnable; }
        }

        public ItemIconUI IconUi
        {
            get { return iconUi; }
        }

        public WeaponListUI WeaponUi
        {
            get { return weaponUi; }
        }

        public GeneralUI GeneralUi
        {
            get { return generalUi; }
        }

        public void LoadStart()
        {
            isReady = false;
            startFlag = true;
        }

        public void LoadFinish()
        {
            SceneManager.SetLoading(false);
            isReady = true;
        }

        /// <summary>
        /// 遷移アニメ中のクリック操作を無効化
        /// </summary>
        public void SetEnable(bool value)
        {
            isEnable = value;
            // Disabling also clears startFlag and isReady; enabling changes only isEnable.
            if (!value)
            {
                startFlag = value;
                isReady = value;
            }
        }
        /// <summary>
        /// The member names double as the event names that ItemSceneCondition matches.
        /// </summary>
        public enum SceneSendKey
        {
            Standby,
            Load,
            Icon,
            WeaponList,
            WeaponLoad,
        }
    }

    [Category("Item")]
    [EventReceiver("OnCustomEvent")]
    public class ItemSceneCondition : ConditionTask
    {
        [SerializeField]
        public ItemScene.SceneSendKey sendKey;

        protected override string info
        {
            get { return "[" + sendKey.ToString() + "]"; }
        }

        protected override bool OnCheck()
        {
            // Polling always fails; success comes only through OnCustomEvent.
            return false;
        }

        public void OnCustomEvent(EventData receivedEvent)
        {
            // Compares the event name with the enum name, so an event named WeaponLoad satisfies a
            // condition whose key is WeaponLoad.
            if (receivedEvent.name == sendKey.ToString())
            {
                YieldReturn(true);
            }
        }
    }
}
