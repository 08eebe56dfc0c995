/*
 * Container for the account takeover flow. It holds the attention, changed, confirm, result and
 * user-input panels plus the buttons, and exposes each panel through a read-only property.
 */
using Global.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TitleEngine.UI
{
    public class Takeover : MonoBehaviour
    {
        [SerializeField]
        ButtonEvent buttonEvent;

        [SerializeField]
        Attention attention;

        [SerializeField]
        Changed changed;

        [SerializeField]
        Confirm confirm;

        [SerializeField]
        Result result;

        [SerializeField]
        UserInput userInput;

        public Attention Attention
        {
            get { return attention; }
        }

        public Changed Changed
        {
            get { return changed; }
        }

        public Confirm Confirm
        {
            get { return confirm; }
        }

        public Result Result
        {
            get { return result; }
        }

        public UserInput Input
        {
            get { return userInput; }
        }

        public void ButtonActive(bool value)
        {
            buttonEvent.SetActive(value);
        }

        /// <summary>
        /// Starts the flow by sending EventKey.Start through TitleScene.Instance. A ConditionEvent
        /// whose sendKey is Start passes when such an event reaches it.
        /// </summary>
        public void StartTakeover()
        {
            TitleScene.Instance.SendEvent(Task.EventKey.Start);
        }
    }
}
