/*
 * Drives the brave gauge on the results screen. Setup places each gauge RectTransform under one of
 * three containers (already filled, newly filled, unused) using the counts in a ResultBrave, and
 * stores how many were filled before and after. PlayEffect then plays the charge or max animation
 * and sound for the new gauges, waiting on the shared ResultState.IsTapWait flag so that a tap can
 * shorten it. Setup has to run first, because PlayEffect reads the counts it stores.
 */
namespace BattleEngine.UI
{
    using Nordatro;
    using Sound = Nordatro.Sound;
    using System.Collections;
    using UnityEngine;

    public class BraveBlaze : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private RectTransform uiBefore;
        [SerializeField] private RectTransform uiAfter;
        [SerializeField] private RectTransform uiDisable;
        [SerializeField] private RectTransform[] gauges;
        /// <summary>
        /// before counts the gauges below result.Before; after counts those below the larger of
        /// Before and After. Example: 5 gauges with Before 2 and After 4 give before 2 and after 4,
        /// with the third and fourth gauges under uiAfter and the fifth under uiDisable.
        /// </summary>
        [SerializeField] private int before;
        [SerializeField] private int after;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(ResultBrave result)
        {
            before = after = 0;
            for (var i = 0; i < gauges.Length; i++) {
                if (i < result.Before) {
                    gauges[i].SetParent(uiBefore);
                    before += 1;
                    after += 1;
                } else if (i < result.After) {
                    gauges[i].SetParent(uiAfter);
                    after += 1;
                } else {
                    gauges[i].SetParent(uiDisable);
                }
                // SetParent keeps the world transform by default, so the local scale can change
                // with the new parent; resetting it to one keeps all gauges the same size.
                gauges[i].localScale = Vector3.one;
            }

            // When every gauge was already full, jump to the end of Max (normalized time 1) so the
            // full state shows without replaying the charge.
            if (before == gauges.Length) {
                animator.SetBool("IsCharge", true);
                animator.SetBool("IsMax", true);
                animator.Play("Max", 0, 1f);
            }
        }

        public IEnumerator PlayEffect(ResultState state)
        {
            // No newly filled gauges means nothing to animate, and IsTapWait is left untouched.
            if (before == after) {
                yield break;
            }

            state.IsTapWait = true;

            var maximum = after == gauges.Length;
            var animName = maximum ? "Max" : "Charge";

            animator.SetBool("IsCharge", true);
            animator.SetBool("IsMax", maximum);

            var se = maximum ? Sound.SE.SkillGaugeMax : Sound.SE.SkillGaugeCharge;
            var playSE = SoundController.PlaySE(se, null, null);
            var skip = false;

            // The loop yields first so the animator can apply the new bools before its state is
            // read. It ends when the named state reaches normalized time 1. Once IsTapWait turns
            // false, the current state jumps to 90% a single time; skip stops that jump from
            // repeating each frame.
            while (true) {
                yield return null;
                var info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName(animName) && 1f <= info.normalizedTime) {
                    break;
                }
                if (!state.IsTapWait && !skip) {
                    animator.Play(info.shortNameHash, 0, 0.9f);
                    skip = true;
                }
            }
            // The sound is stopped only after a skip; an uninterrupted effect lets it finish.
            if (skip && playSE.IsPlaying) {
                playSE.Stop();
            }

            state.IsTapWait = false;
        }

        public void FlashScreen()
        {
            BattleManager.UI.Root.Curtain.WhiteFlash();
        }
    }
}
