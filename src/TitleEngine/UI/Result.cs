/*
 * Single-button version of the takeover dialogs. OnButton starts the close animation, and once
 * Hide has fully played, Update deactivates the panel and calls the parameterless onClose.
 */
using System;
using UnityEngine;

namespace TitleEngine.UI
{
    public class Result : MonoBehaviour
    {
        [SerializeField]
        Animator animator;

        AnimatorStateInfo info;

        public Action onClose { private get; set; }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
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

        public void OnButton()
        {
            animator.SetBool("IsClose", true);
        }

        /// <summary>
        /// Cleared after the call, so later frames cannot fire it a second time.
        /// </summary>
        void OnClose()
        {
            if (onClose != null)
            {
                onClose();
                onClose = null;
            }
        }
    }
}
