/*
 * Sort panel for the girl list. Opening it wires the menu's close callback and loads the current
 * sort. Closing plays the animator's hide state and deactivates the panel once that state has
 * fully played.
 */
using UnityEngine;

namespace Poll.UI
{
  using Nordatro;
  using Nordatro.Sort;
  using Nordatro.Sort.UI;

  public class GirlSort : MonoBehaviour
  {
    [SerializeField] private WeaponMenu menu;
    [SerializeField] private Animator animator;
    private AnimatorStateInfo info;

    public void SetActive(bool value)
    {
      gameObject.SetActive(value);
      if (value) {
        menu.onClose = MenuClose;
        menu.Setup(PollManager.Data.GirlSort);
      }
    }

    private void Update()
    {
      if (animator.isActiveAndEnabled && animator.GetBool("IsHide")) {
        info = animator.GetCurrentAnimatorStateInfo(0);
        // normalizedTime reaches 1 at the end of the Hide clip, so the panel turns off only after
        // the animation has finished.
        if (info.IsName("Hide") && 1f <= info.normalizedTime)
          SetActive(false);
      }
    }

    /// <summary>
    /// Handles only the first close while not already hiding. A null sort closes without changing
    /// anything.
    /// </summary>
    public void MenuClose(WeaponSort sort)
    {
      if (!animator.GetBool("IsHide")) {
        if (sort != null) {
          // The chosen sort is stored in both places. The sorted list is rebuilt before the girl
          // layout is set up again, and the scroll is reset to the top so the new order is seen
          // from the start.
          SortMenuData.PollWeaponSort = sort;
          PollManager.Data.GirlSort = sort;
          PollManager.Data.CreateSortGirls();
          PollManager.Scroll.Girl.Setup();
          PollManager.Scroll.ResetScrollPosition();
        }
        animator.SetBool("IsHide", true);
      }
    }
  }
}
