/*
 * Shows and hides a reward panel by setting the Animator's IsShow bool. ShowReward waits until the
 * In state has finished one pass; HideReward waits until Idle is reached.
 */
namespace BattleEngine.UI
{
    using Model;
    using System.Collections;
    using UnityEngine;

    public class RewardMateria : MonoBehaviour
    
    {
        [SerializeField] private Animator animator;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public IEnumerator ShowReward()
        {
            animator.SetBool("IsShow", true);
            while (true) {
                var info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName("In") && 1f <= info.normalizedTime) {
                    break;
                }
                yield return null;
            }
        }

        public IEnumerator HideReward()
        {
            // An inactive animator never reaches Idle, so the coroutine returns at once instead of
            // waiting forever.
            if (!animator.isActiveAndEnabled) {
                yield break;
            }
            animator.SetBool("IsShow", false);
            while (true) {
                var info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName("Idle")) {
                    break;
                }
                yield return null;
            }
        }
    }
}
