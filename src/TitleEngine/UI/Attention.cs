/*
 * Takeover warning dialog that shows the current account name unless the user is unused. It
 * reports the button choice through onClose once its closing animation has finished.
 */
using System;
using Nordatro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TitleEngine.UI
{
    public class Attention : MonoBehaviour
    {
        [SerializeField]
        Animator animator;

        [SerializeField]
        Text accountText;

        [SerializeField]
        GameObject userAccount;

        [SerializeField]
        string accountFormat;

        AnimatorStateInfo info;

        bool submit;

        public Action<bool> onClose { private get; set; }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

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
        /// Polls layer 0 every frame. When the Hide state reaches a normalizedTime of 1 or more,
        /// the panel is deactivated first, which also stops further Update calls, and then the
        /// callback runs.
        /// </summary>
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
            submit = value;
            animator.SetBool("IsClose", true);
        }

        /// <summary>
        /// Clears onClose after calling it, so one assignment gives at most one callback.
        /// </summary>
        void OnClose()
        {
            if (onClose != null)
            {
                onClose(submit);
                onClose = null;
            }
        }
    }
}
