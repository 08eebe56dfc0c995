/*
 * A yes/no popup run by an Animator. Show stores a callback and turns the popup and its tiled
 * filter on. OnYes or OnNo records the answer and sets the IsHide parameter. Update polls layer 0
 * until the Hide state has played through once, then OnClose passes the stored answer to the
 * callback and turns the popup off.
 */
using System;
using UnityEngine;

namespace GachaEngine
{
    public class GachaConfirm : MonoBehaviour
    {
        [SerializeField] private GameObject tiledFilter;
        [SerializeField] private Animator animator;

        private Action<bool> onClose;
        private bool isYes;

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

        public void Show(Action<bool> onClose)
        {
            this.onClose = onClose;
            SetActive(true);
        }

        public void OnYes()
        {
            // Only the first tap after showing counts, so a second tap during the hide animation
            // cannot overwrite the recorded answer.
            if (animator.GetBool("IsHide") == false)
            {
                isYes = true;
                animator.SetBool("IsHide", true);
            }
        }

        public void OnNo()
        {
            if (animator.GetBool("IsHide") == false)
            {
                isYes = false;
                animator.SetBool("IsHide", true);
            }
        }

        private void OnClose()
        {
            if (onClose != null)
            {
                onClose(isYes);
                // The callback is cleared after its call, so it runs at most once per Show.
                onClose = null;
            }
            SetActive(false);
        }
    }
}
