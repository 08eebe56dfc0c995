/*
 * Job sort panel. Opening it sets up the sort menu with the current settings; closing runs through
 * the animator. MenuClose applies a chosen sort by saving it, re-sorting and rebuilding the list,
 * then sets IsHide. Update deactivates the object once the Hide state has played to the end.
 */
using Nordatro;
using Nordatro.Sort;
using Nordatro.Sort.UI;
using UnityEngine;

namespace Formation.UI
{
    public class JobSort : MonoBehaviour
    {
        #region member
        [SerializeField]
        private JobMenu menu;

        [SerializeField]
        private Animator animator;
        private AnimatorStateInfo info;
        #endregion member

        #region public method

        /// <summary>
        /// アニメーター付き（呼び出し元でアニメーションするので）
        /// </summary>
        /// <param name="value"></param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);

            if (value)
            {
                // The close callback is assigned each time the panel opens, before the menu is set
                // up.
                menu.onClose = MenuClose;
                menu.Setup(FormationManager.Data.JobSort);
            }
        }

        private void Update()
        {
            if (animator.isActiveAndEnabled && animator.GetBool("IsHide"))
            {
                info = animator.GetCurrentAnimatorStateInfo(0);
                // A normalizedTime of 1 or more means Hide has played through at least once.
                if(info.IsName("Hide") && 1f <= info.normalizedTime)
                {
                    SetActive(false);
                }
            }
        }

        public void MenuClose(Nordatro.Sort.JobSort sort)
        {
            // A second close during the hide animation is ignored.
            if (!animator.GetBool("IsHide"))
            {
                // A null sort means the menu closed without a change, so the panel only hides.
                if (sort != null)
                {
                    SortMenuData.FormationJobSort = sort;
                    FormationManager.Data.JobSort = sort;
                    // Re-sorts before JobList.Setup, because the row count and the row mapping
                    // both read SortJobIds.
                    FormationManager.Data.UpdateSortUserJob(); // 最新のソート順で保存
                    FormationManager.Front.JobList.Setup();
                }

                animator.SetBool("IsHide", true);
            }
        }
        #endregion public method
    }
}
