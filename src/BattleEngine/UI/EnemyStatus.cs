/*
 * Turns the enemy status icons on and off. When an icon's state changes it moves to the last
 * sibling, so it goes to the end of the layout order.
 */
using UnityEngine;

namespace BattleEngine.UI
{
  public class EnemyStatus : MonoBehaviour
  {
    [SerializeField] private GameObject mezIcon = null;
    [SerializeField] private GameObject theworldIcon = null;

    /// <summary>
    /// Hides both icons, whatever their current state.
    /// </summary>
    public void Reset() {
      mezIcon.SetActive(false);
      theworldIcon.SetActive(false);
    }

    public void SetMez(bool value) {
      if (mezIcon.activeSelf != value) {
        mezIcon.SetActive(value);
        mezIcon.transform.SetAsLastSibling();
      }
    }

    public void SetTheWorld(bool value) {
      if (theworldIcon.activeSelf != value) {
        theworldIcon.SetActive(value);
        theworldIcon.transform.SetAsLastSibling();
      }
    }
    }
}
