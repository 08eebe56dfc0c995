/*
 * Wraps an Animator for the gacha effect. It reports whether the first layer's current state has
 * not yet reached its end, and forwards string keys to a registered callback.
 */
using UnityEngine;

namespace GachaEngine
{
    public class GachaAnimator : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        /// <summary>
        /// normalizedTime reaches 1 at the end of one pass, so a looping state counts as playing
        /// only during its first cycle.
        /// </summary>
        public bool IsPlaying { get { return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1; } }

        private System.Action<string> action;

        public void SetEventAction(System.Action<string> action)
        {
            this.action = action;
        }

        private void CallEvent(string key)
        {
            // Requires SetEventAction to have been called first, since action is invoked directly.
            action(key);
        }
    }
}
