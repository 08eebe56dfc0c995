/*
 * Shows the item rewards. Setup writes the karma value and clones one RewardItemUnit per entry in
 * result.Items into the grid. ShowReward and HideReward play the panel's animations, and Play
 * makes the units appear one after another. Setup must run before Play, because Play walks the
 * units Setup created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace BattleEngine.UI
{
  public class RewardItem : MonoBehaviour
  {
    [SerializeField]
    Prefab itemPrefab;
    [SerializeField]
    Animator animator;
    [SerializeField]
    Text karmaValue;
    [SerializeField]
    GridLayoutGroup grid;
    [SerializeField]
    GameObject paginate;

    List<RewardItemUnit> units;

    public void SetActive(bool value)
    {
      gameObject.SetActive(value);
    }

    public void PaginateEnable(bool value)
    {
      paginate.SetActive(value);
    }

    public void Setup(ResultDrops result, int karma)
    {
      karmaValue.text = karma.ToString();

      units = new List<RewardItemUnit>();

      var parent = grid.transform;
      // Each clone gets the prefab's own scale set back after it is parented.
      var scale = itemPrefab.Transform.localScale;

      foreach (var item in result.Items)
      {
        var obj = itemPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
        obj.transform.localScale = scale;
        var unit = obj.GetComponent<RewardItemUnit>();
        unit.Setup(item);
        units.Add(unit);
      }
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

    public IEnumerator Play()
    {
      var sequence = DOTween.Sequence();

      for (var i = 0; i < units.Count; i++)
      {
        // The starts are staggered by 0.1 seconds, so four units begin at 0, 0.1, 0.2 and 0.3.
        sequence.Insert(0.1f * i, units[i].ShowTween());
      }

      sequence.Play();

      // The coroutine ends when the whole sequence, including the last unit's tween, stops
      // playing.
      while (sequence.IsPlaying())
      {
        yield return null;
      }
    }
  }
}
