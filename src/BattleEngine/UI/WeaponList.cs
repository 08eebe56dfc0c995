/*
 * Holds the fixed set of WeaponStatus panels shown on the result screen and slides the list in and
 * out through an Animator. The indexer hands out panels by slot, and ResetActive hides each one.
 * InList and OutList are coroutines that end when the In state has played through or when the
 * Animator is back in Idle.
 */
namespace BattleEngine.UI
{
    using System.Collections;
    using UnityEngine;

    public class WeaponList : MonoBehaviour
    {
        [SerializeField]
        private Animator animator = null;

        [SerializeField]
        private WeaponStatus[] weapons = null;

        public WeaponStatus this[int i]
        {
            get { return this.weapons[i]; }
        }

        public void ResetActive()
        {
            foreach (var weapon in this.weapons)
            {
                weapon.SetActive(false);
            }
        }

        public IEnumerator InList()
        {
            this.animator.SetBool("IsShow", true);

            while (true)
            {
                AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);

                // Normalized time 1 marks the end of the In state's first loop. The check runs
                // once per frame.
                if (info.IsName("In") && 1f <= info.normalizedTime)
                {
                    break;
                }

                yield return null;
            }
        }

        public IEnumerator OutList()
        {
            this.animator.SetBool("IsShow", false);

            while (true)
            {
                AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);

                // The list counts as out once the Animator returns to Idle.
                if (info.IsName("Idle"))
                {
                    break;
                }

                yield return null;
            }
        }
    }
}
