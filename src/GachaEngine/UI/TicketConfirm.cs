/*
 * One-button version of the confirmation popup. Show stores a callback with no arguments, and
 * OnYes starts the Hide animation once. Update waits until the Hide state on layer 0 reaches
 * normalized time 1, then calls the callback once and turns the popup off.
 */
using System;
using UnityEngine;

namespace GachaEngine.UI
{
    public class TicketConfirm : MonoBehaviour
    {
        [SerializeField] private GameObject tiledFilter;
        [SerializeField] private Animator animator;

        private Action onClose;

        private void Update()
        {
            var state = animator.GetCurrentAnimatorStateInfo(0);
            if (state.IsName("Hide") && 1 <= state.normalizedTime)
            {
                OnClose();
            }
        }

        public void SetActive(bool value)
        {
            tiledFilter.SetActive(value);
            gameObject.SetActive(value);
        }

        public void Show(Action onClose)
        {
            this.onClose = onClose;
            SetActive(true);
        }

        public void OnYes()
        {
            if (animator.GetBool("IsHide") == false)
            {
                animator.SetBool("IsHide", true);
            }
        }

        private void OnClose()
        {
            if (onClose != null)
            {
                onClose();
                // Cleared so the callback cannot fire twice for one Show.
                onClose = null;
            }
            SetActive(false);
        }
    }
}
