/*
 * Tutorial skip prompt. Show opens it with a callback, OnSelect records the answer and starts the
 * close animation, and Update deactivates it and delivers the answer once Hide has fully played.
 */
using System;
using UnityEngine;

namespace Tutorial
{
    public class SkipConfirm : MonoBehaviour
    {
        [SerializeField]
        Animator animator;

        Action<bool> onClose;

        AnimatorStateInfo info;

        bool select;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(Action<bool> action)
        {
            SetActive(true);
            // Each Show replaces any pending callback, and the callback is cleared after one
            // delivery.
            onClose = action;
        }

        void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Hide") && 1 <= info.normalizedTime)
            {
                SetActive(false);
                if (onClose != null)
                {
                    onClose(select);
                    onClose = null;
                }
            }
        }

        public void OnSelect(bool value)
        {
            select = value;
            animator.SetBool("IsClose", true);
        }
    }
}
