/*
 * Password-registration screen that holds its state-machine wrapper, buttons, and confirm and
 * result dialogs, and exposes them to those dialogs through TitleScene.Front.Password.
 */
using Global.UI;
using UnityEngine;

namespace TitleEngine.UI
{
    public class Password : MonoBehaviour
    {
        [SerializeField]
        PasswordFSM fsm;

        [SerializeField]
        ButtonEvent buttonEvent;

        [SerializeField]
        PasswordConfirm confirm;

        [SerializeField]
        PasswordResult result;

        public PasswordFSM State
        {
            get { return fsm; }
        }

        public PasswordConfirm Confirm
        {
            get { return confirm; }
        }

        public PasswordResult Result
        {
            get { return result; }
        }

        public void ButtonActive(bool value)
        {
            buttonEvent.SetActive(value);
        }

        /// <summary>
        /// Sets the blackboard "enable" flag, which PasswordConfirm and PasswordResult clear again
        /// in OnBack.
        /// </summary>
        public void OnEnter()
        {
            State.Enable = true;
        }
    }
}
