/*
 * Singleton root of the option scene. It exposes its UI parts to the state machine tasks, reports
 * which FSM state is current, and holds the enable flag those tasks poll. IsReady is always true
 * and LoadStart does nothing, so OptionAction switches to this scene on its first update.
 */
using Global.UI;
using Nordatro;
using OptionEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace OptionEngine
{
    public class OptionScene : SingletonMonoBehaviour<OptionScene>, ISceneRootEnable
    {
        [SerializeField]
        bool isEnable;

        [SerializeField, Space(5)]
        LegacyNodeCanvas.StateMachines.FSMOwner owner;
        [SerializeField]
        GameObject dragView;
        [SerializeField]
        UIScrollView scrollView;

        [SerializeField]
        OptionCanvas ui;

        [SerializeField]
        OptionMenu optionMenu;
        [SerializeField]
        Header header;
        [SerializeField]
        Global.UI.ButtonEvent backButton;

        public bool IsEnable
        {
            get { return this.isEnable; }
        }
        /// <summary>
        /// The option canvas (configuration and notification screens).
        /// </summary>
        public static OptionCanvas UI
        {
            get { return Instance.ui; }
        }
        public bool IsSave
        {
            // Compares the FSM's current state name as a string, so this turns false if the state
            // is named differently.
            get { return this.owner.currentStateName == "Save"; }
        }
        public bool IsWait
        {
            get { return this.owner.currentStateName == "Wait"; }
        }

        public GameObject DragView
        {
            get { return dragView; }
        }
        public UIScrollView ScrollView
        {
            get { return this.scrollView; }
        }
        public OptionMenu OptionMenu
        {
            get { return this.optionMenu; }
        }
        public Header Header
        {
            get { return this.header; }
        }
        public ButtonEvent BackButton
        {
            get { return this.backButton; }
        }

        #region ISceneRoot

        public bool IsReady
        {
            // 必要な準備が終わったらtrueを返す。
            get { return true; }
        }

        public void LoadStart()
        {
        }

        #endregion

        #region ISceneRootEnable

        /// <summary>
        /// OptionWaitAction ends once this becomes true, and OptionEndCondition passes while it is
        /// false outside the Wait and Save states.
        /// </summary>
        public void SetEnable(bool value)
        {
            this.isEnable = value;
        }

        #endregion

        /// <summary>
        /// Sends an event to the option state machine; ConditionEvent tasks filter it by key.
        /// </summary>
        public void SendEvent(EventKey key)
        {
            this.owner.SendEvent(string.Empty, key);
        }

        public void OnBack()
        {
            // Leaves the options by asking the global scene manager to go Home.
            Nordatro.SceneManager.TrySendEvent(SceneSendKey.Home);
        }
    }
}
