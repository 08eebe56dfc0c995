/*
 * Takeover entry form that mirrors the typed ID and password into display labels. The submit
 * button stays disabled and grayed until both fields are filled. Submit or cancel is reported
 * through onClose after the Hide animation completes.
 */
using System;
using Global.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TitleEngine.UI
{
    public class UserInput : MonoBehaviour
    {
        [SerializeField]
        Animator animator;

        [SerializeField]
        UIInput keyInput;

        [SerializeField]
        Text keyText;

        [SerializeField]
        UIInput passInput;

        [SerializeField]
        Text passText;

        [SerializeField]
        Text accountText;

        [SerializeField]
        GameObject userAccount;

        [SerializeField]
        string accountFormat;

        [SerializeField]
        ButtonEvent buttonEvent;

        [SerializeField]
        Material grayscale;

        AnimatorStateInfo info;

        bool submit;

        public Action<bool> onClose{ private get; set; }

        /// <summary>
        /// Returns the label rather than the input, so after Reset it holds the prompt text until
        /// the user types.
        /// </summary>
        public string KeyText
        {
            get { return keyText.text; }
        }

        public string PassText
        {
            get{ return passText.text; }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// Hides the account line for an unused user; otherwise it fills accountFormat with
        /// userName.
        /// </summary>
        public void Setup(string userName)
        {
            if (TitleScene.Instance.UnusedUser)
            {
                userAccount.SetActive(false);
            }
            else
            {
                userAccount.SetActive(true);
               accountText.text = string.Format(accountFormat, userName);
            }
        }

        /// <summary>
        /// Clears both inputs, restores the prompts, and returns the button to its SetTaboo(true)
        /// grayscale state, the same state Check sets for empty input.
        /// </summary>
        public void Reset()
        {
            keyInput.value = string.Empty;
            passInput.value = string.Empty;
            keyText.text = "IDを入力してください";
            passText.text = "パスワードを入力してください";
            buttonEvent.SetTaboo(true);
            buttonEvent.SetMaterial(grayscale);
        }

        void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Hide") && 1 <= info.normalizedTime)
            {
                SetActive(false);
                OnClose();
            }
        }

        public void OnButton(bool value)
        {
            // The choice is stored now but is delivered only when the Hide animation ends.
            submit = value;
            animator.SetBool("IsClose", true);
        }

        void OnClose()
        {
            if (onClose != null)
            {
                onClose(submit);
                onClose = null;
            }
        }

        public void KeyChange()
        {
            // Newlines are stripped only for display; Check still tests the raw input.
            keyText.text = keyInput.value.Replace("\n", string.Empty);
            Check();
        }

        public void PassChange()
        {
            passText.text = passInput.value.Replace("\n", string.Empty);
            Check();
        }

        /// <summary>
        /// Tests the raw input values, so text made only of newlines counts as filled. For example,
        /// key "A" with an empty password keeps the button grayed.
        /// </summary>
        void Check()
        {
            if (!string.IsNullOrEmpty(keyInput.value) && !string.IsNullOrEmpty(passInput.value))
            {
                buttonEvent.SetTaboo(false);
                buttonEvent.SetMaterial(null);
            }
            else
            {
                buttonEvent.SetTaboo(true);
                buttonEvent.SetMaterial(grayscale);
            }
        }
    }
}
