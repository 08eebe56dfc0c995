/*
 * Drives the multiplayer bonus panel. Setup fills one BonusParts slot per friend in the friends'
 * order, while ShowBonus and HideBonus play the panel's entry and exit animations and finish once
 * those complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleEngine.UI
{
  public class MultiBonus : MonoBehaviour
  {
    [SerializeField]
    Animator animator;
    [SerializeField]
    GameObject paginate;
    [SerializeField]
    BonusParts[] members;

    public void SetActive(bool value)
    {
      gameObject.SetActive(value);
    }

    public void PaginateEnable(bool value)
    {
      paginate.SetActive(value);
    }

    public void Setup()
    {
      foreach(var member in members)
      {
        member.gameObject.SetActive(false);
      }

      // Friend i goes to slot i, so there must be at least as many slots as ordered ids. Slots
      // past that count stay hidden.
      for(var index = 0; index < BattleManager.Data.Friend.OrderUserIds.Count; index++)
      {
        var id = BattleManager.Data.Friend.OrderUserIds[index];
        var data = BattleManager.Data.Friend.GetFriend(id);

        var member = members[index];
        member.gameObject.SetActive(true);
        member.Setup(data);
      }
    }

    public IEnumerator ShowBonus()
    {
      animator.SetBool("IsShow", true);

      while (true)
      {
        var info = animator.GetCurrentAnimatorStateInfo(0);
        // The loop ends only after the In state has played through once, with its normalized time
        // reaching 1, not as soon as the state is entered.
        if (info.IsName("In") && 1f <= info.normalizedTime)
        {
          break;
        }

        yield return null;
      }
    }

    public IEnumerator HideBonus()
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
