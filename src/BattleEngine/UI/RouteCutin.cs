/*
 * Plays the route cut-in animation. It reports as playing until the Show state completes one loop,
 * and any other state, including the time before Show is entered, also counts as playing.
 */
namespace BattleEngine.UI
{
    using UnityEngine;

    public class RouteCutin : MonoBehaviour
    {
        [SerializeField]
        private Animator animator = null;

        public void Play()
        {
            this.animator.SetBool("IsShow", true);
        }

        public bool IsPlaying()
        {
            AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);

            return !(info.IsName("Show") && 1f <= info.normalizedTime);
        }
    }
}
