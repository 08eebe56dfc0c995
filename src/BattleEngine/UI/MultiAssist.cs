/*
 * Drives the multiplayer assist bonus panel. Setup fills one BonusAssist slot per friend and loads
 * the fame gained. ShowBonus plays the panel's entry animation and then every member's heart
 * animation. CountBonus counts the fame up on the label and then moves the hearts, and HideBonus
 * plays the exit animation. Setup must run before CountBonus, because it supplies the amount the
 * count targets.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using Nordatro;
using Sound = Nordatro.Sound;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
  public class MultiAssist : MonoBehaviour
  {
    [SerializeField]
    Animator animator;
    [SerializeField]
    GameObject paginate;
    [SerializeField]
    Text fameLabel;
    [SerializeField]
    BonusAssist[] members;

    long addition;
    long current;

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

      var order = 1;

      foreach(ObscuredInt id in BattleManager.Data.Friend.OrderUserIds)
      {
        var friend = BattleManager.Data.Friend.GetFriend(id);

        // The local player always takes slot 0, and the other friends fill slots 1, 2, ... in list
        // order. The members array therefore needs one more slot than there are other friends.
        if(friend.IsMyData)
        {
          var assist = members[0];
          assist.gameObject.SetActive(true);
          assist.Setup(friend);
        }
        else
        {
          var assist = members[order];
          assist.gameObject.SetActive(true);
          assist.Setup(friend);
          order++;
        }
      }

      var result = BattleManager.Data.Result;
      this.addition = result.Fame.Addition;
      current = 0;

      AddFame(0);
    }

    public IEnumerator ShowBonus()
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

      var tweens = new List<IEnumerator>();

      foreach (var member in members)
      {
        tweens.Add(member.HeartShow());
      }

      while (true)
      {
        var isTween = false;

        foreach (var tween in tweens)
        {
          // Using |= rather than || advances every enumerator each frame, even after one has
          // already reported true, and the loop ends once all of them are finished. Values the
          // children yield are ignored, so each of their steps lasts exactly one frame.
          isTween |= tween.MoveNext();
        }

        if (!isTween)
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

    public IEnumerator CountBonus()
    {
      Tween countup = null;

      if (0 < this.addition)
      {
        SoundController.PlaySE(Sound.SE.CountUp);
        countup = DOTween.To(() => 0L, AddFame, addition, 0.5f);

        while(countup.IsPlaying())
        {
          yield return null;
        }
      }

      var tweens = new List<IEnumerator>();
      var tweenTime = 0.5f;

      // Each member gets a time 0.1 larger than the one before; with three members that is 0.5,
      // 0.6 and 0.7.
      foreach (var member in members)
      {
        tweens.Add(member.HeartMove(tweenTime));
        tweenTime += 0.1f;
      }

      while (true)
      {
        var isTween = false;

        foreach (var tween in tweens)
        {
          isTween |= tween.MoveNext();
        }

        if (!isTween)
        {
          break;
        }

        yield return null;
      }
    }

    void AddFame(long value)
    {
      var current = this.current + value;
      fameLabel.text = current.ToString("#,0");
    }
  }
}
