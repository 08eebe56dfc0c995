/*
 * Shows and hides a reward popup through an Animator and waits for each clip to finish by stepping
 * the wait by hand from Update. Setup passes the drops to the popup and drops any running
 * sequence. ShowPopup and HidePopup only start a sequence when none is running. Update advances
 * the sequence one step per frame while the object is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace BattleEngine.UI
{
    /// <summary>
    /// クリアポップアップ
    /// </summary>
    public class ClearItem : MonoBehaviour
    {
        [SerializeField] RewardPopup popup;
        [SerializeField] Animator animator;
        /// <summary>
        /// Holds the running show or hide sequence, or null when idle; it is advanced only by
        /// Update.
        /// </summary>
        [FormerlySerializedAs("animation")] IEnumerator enumerator;

        public RewardPopup Popup { get { return popup; } }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(ResultDrops drops)
        {
            popup.Setup(drops);
            // Discarding the sequence lets the next ShowPopup or HidePopup start at once.
            enumerator = null;
        }

        public void ShowPopup()
        {
            // A request made while another sequence is still running is ignored, not queued.
            if (enumerator == null) { enumerator = ShowAnimation(); }
        }

        public void HidePopup()
        {
            if (enumerator == null) { enumerator = HideAnimation(); }
        }

        private void Update()
        {
            if (enumerator != null)
            {
                // When the iterator finishes it is cleared, so the next show or hide request is
                // accepted.
                if (enumerator.MoveNext() == false) { enumerator = null; }
            }
        }

        IEnumerator ShowAnimation()
        {
            animator.SetBool("IsShow", true);
            while (true)
            {
                AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
                // The wait ends only once layer 0 is in the "Show" state and has played one full
                // pass (normalizedTime of at least 1).
                if (state.IsName("Show") && 1f <= state.normalizedTime) { break; }

                yield return null;
            }
        }

        IEnumerator HideAnimation()
        {
            animator.SetBool("IsShow", false);
            while (true)
            {
                AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
                if (state.IsName("Hide") && 1f <= state.normalizedTime) { break; }

                yield return null;
            }
        }
    }
}
