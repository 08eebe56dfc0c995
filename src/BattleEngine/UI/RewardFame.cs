/*
 * Counts the fame reward up in stages: the base addition, then any bonus, then the sum of the
 * record rewards. Each stage has its own label, while one running total on the current label keeps
 * climbing. Setup decides which stages are visible and zeroes the labels. Play builds a single
 * DOTween sequence for the visible stages and invokes the callback when it ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using Sound = Nordatro.Sound;

namespace BattleEngine.UI
{
  public class RewardFame : MonoBehaviour
  {
    [SerializeField]
    Text additionLabel;
    [SerializeField]
    Text bonusLabel;
    [SerializeField]
    Text currentLabel;
    [SerializeField]
    Text[] recordLabel;
    [SerializeField]
    GameObject bonusObject;
    [SerializeField]
    GameObject recordObject;

    ResultFame fame;
    long totalRecord;

    public void Setup(ResultFame result)
    {
      this.fame = result;

      bonusObject.SetActive(0L < fame.Bonus);

      totalRecord = 0L;

      // Only as many records as there are labels are counted. A record of 0 hides its row, and the
      // record block shows only when the total is above 0.
      for (var i = 0; i < Math.Min(recordLabel.Length, fame.Records.Length); i++)
      {
        totalRecord += fame.Records[i];
        recordLabel[i].text = "0";
        var recordNode = recordLabel[i].transform.parent;
        recordNode.gameObject.SetActive(0 < fame.Records[i]);
      }

      recordObject.SetActive(0 < totalRecord);

      // Each of these calls writes currentLabel, so the order matters: AddFame runs last and
      // leaves the label at fame.Current.
      AddRecordFame(0);
      AddBonusFame(0);
      AddFame(0);
    }

    public void Play(Action onComplete)
    {
      // With no addition and no bonus, the callback runs at once and the records are not counted.
      if (fame.Addition + fame.Bonus == 0)
      {
        if (onComplete != null)
        {
          onComplete();
        }
        return;
      }

      var tweenSequence = DOTween.Sequence();
      var tween = DOTween.To(() => 0L, AddFame, fame.Addition, 0.5f)
                         .OnStart(() => { SoundController.PlaySE(Sound.SE.CountUp); })
                         .OnComplete(() => { AddFame(fame.Addition); });
      tweenSequence.Append(tween);

      if (bonusObject.activeSelf)
      {
        tweenSequence.AppendInterval(0.3f);
        var bonus = DOTween.To(() => 0L, AddBonusFame, fame.Bonus, 0.5f)
                            .OnStart(() => { SoundController.PlaySE(Sound.SE.CountUp); })
                            .OnComplete(() => { AddBonusFame(fame.Bonus); });
        tweenSequence.Append(bonus);
      }

      if (recordObject.activeSelf)
      {
        tweenSequence.AppendInterval(0.3f);
        var recordTween = DOTween.To(() => 0L, AddRecordFame, totalRecord, 0.5f)
                             .OnStart(() => { SoundController.PlaySE(Sound.SE.CountUp); })
                             .OnComplete(() => { AddRecordFame(totalRecord); });
        tweenSequence.Append(recordTween);

        for (var i = 0; i < Math.Min(recordLabel.Length, fame.Records.Length); i++)
        {
          if (0 < fame.Records[i])
          {
            var label = recordLabel[i];
            var value = fame.Records[i];
            var labelTween = DOTween.To(() => 0L, (v) => label.text = v.ToString(), value, 0.5f)
                                 .OnComplete(() => { label.text = value.ToString(); });
            // Join runs each record's own label count alongside the total's tween instead of after
            // it.
            tweenSequence.Join(labelTween);
          }
        }
      }

      tweenSequence.OnComplete(() =>
      {
        if (onComplete != null)
        {
          onComplete();
        }
      });
    }

    void AddFame(long value)
    {
      var current = fame.Current + value;
      additionLabel.text = value.ToString();
      currentLabel.text = current.ToString("#,0");
    }

    void AddBonusFame(long value)
    {
      var current = fame.Current + fame.Addition + value;
      bonusLabel.text = value.ToString();
      currentLabel.text = current.ToString("#,0");
    }

    void AddRecordFame(long value)
    {
      // For example, Current 1000, Addition 200, Bonus 50 and records summing to 30 take the total
      // from 1,000 to 1,200, then to 1,250, then to 1,280. Each stage starts where the previous
      // one ended.
      var current = fame.Current + fame.Addition + fame.Bonus + value;
      currentLabel.text = current.ToString("#,0");
    }
  }
}
