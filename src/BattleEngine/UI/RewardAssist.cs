/*
 * Shows and hides the assist reward panel through its animator's IsShow flag. ShowReward finishes
 * once the In state has played through to normalized time 1, and HideReward finishes once the
 * animator is back in Idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleEngine.UI
{
  public class RewardAssist : MonoBehaviour
  {
    [SerializeField]
    Animator animator;

    public void SetActive(bool value)
    {
      gameObject.SetActive(value);
    }

    public IEnumerator ShowReward()
    {
      animator.SetBool("IsShow", true);

      while (true)
      {
        var info = animator.GetCurrentAnimatorStateInfo(0);
        if (info.IsName("In") && 1f <= info.normalizedTime)
        {
          break;
        }

        yield return null;
      }
    }

    public IEnumerator HideReward()
    {
      animator.SetBool("IsShow", false);

      while (true)
      {
        var info = animator.GetCurrentAnimatorStateInfo(0);
        if (info.IsName("Idle"))
        {
          break;
        }

        yield return null;
      }
    }
  }
}
