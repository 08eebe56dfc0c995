/*
 * Shows the weapon sort menu and hides it through an animation. Closing sets the animator's IsHide
 * flag, and Update turns the object off once the Hide state has played through.
 */
using UnityEngine;

namespace Formation.UI
{
    using Nordatro;
    using Nordatro.Sort.UI;
    using Nordatro.Sort;

    public class WeaponSort : MonoBehaviour
    {
        [SerializeField]
        WeaponMenu menu     = null;
        [SerializeField]
        Animator animator   = null;

        
        AnimatorStateInfo info;


        public void SetActive(bool value)
        {
            gameObject.SetActive(value);

            if(value)
            {
                // onClose is rebound and the menu is refilled from the current sort each time it
                // opens.
                menu.onClose = MenuClose;
                menu.Setup(FormationManager.Data.WeaponSort);
            }
        }


        void Update()
        {
            if( !animator.isActiveAndEnabled ||
                !animator.GetBool("IsHide") ){ return; }


            info = animator.GetCurrentAnimatorStateInfo(0);
            // normalizedTime reaches 1 at the end of one play of the state, so the object turns
            // off only after the full Hide animation.
            if(info.IsName("Hide") && 1f <= info.normalizedTime)
            {
                SetActive(false);
            }
        }


        public void MenuClose(Nordatro.Sort.WeaponSort sort)
        {
            // Ignores further closes while a hide is already running.
            if(animator.GetBool("IsHide")){ return; }
            
            
            // A null sort closes without changes; otherwise the sort is saved, applied and the
            // weapon list rebuilt before hiding.
            if(sort != null)
            {
                SortMenuData.FormationWeaponSort = sort;
                FormationManager.Data.WeaponSort = sort;
                FormationManager.Data.UpdateSortUserWeapon();
                FormationManager.Front.WeaponList.Setup();
            }

            animator.SetBool("IsHide", true);
        }
    }
}
