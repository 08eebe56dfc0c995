/*
 * Dialog that shows an entered key and password for confirmation and reports accept or cancel
 * through onClose after the Hide animation ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TitleEngine.UI
{
    public class Confirm : MonoBehaviour
    {
        [SerializeField]
        Animator animator;

        [SerializeField]
        Text keyText;

        [SerializeField]
        Text passText;

        AnimatorStateInfo info;

        bool submit;

        public Action<bool> onClose { private get; set; }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// Only writes the labels; nothing is validated here.
        /// </summary>
        public void Set(string key, string pass)
        {
            keyText.text = key;
            passText.text = pass;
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

        /// <summary>
        /// Stores the choice and sets the animator's IsClose flag. The callback does not fire on
        /// this click; it waits until Update sees the finished Hide state.
        /// </summary>
        public void OnButton(bool value)
        {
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
    }
}
