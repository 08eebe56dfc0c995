/*
 * Shows the player's rank experience gain. Setup builds an ExpManager from the rank result, and
 * Play counts the gain up over half a second through AddExp. AddExp updates the level, gain,
 * next-needed and percent texts as well as the gauge. Any change in the reported level during the
 * count spawns a rank-up effect, and IsEffect stays true until every such effect is gone.
 */
using Nordatro;
using Sound = Nordatro.Sound;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace BattleEngine.UI
{
  public class RewardExp : MonoBehaviour
  {
    [SerializeField]
    Prefab rankUpPrefab;
    [SerializeField]
    RectTransform rankAnchor;
    [SerializeField]
    Text additionText;
    [SerializeField]
    Text levelText;
    [SerializeField]
    Text nextExpText;
    [SerializeField]
    Text gaugeRateText;
    [SerializeField]
    Image expGauge;

    ExpManager expManager;
    LTDescr tweenAlpha;
    int level;
    int exp;
    int effectCounter;

    public bool IsEffect { get { return 0 < effectCounter; } }

    public void Setup(ResultRank result)
    {
      expManager = new ExpManager(result.Level, 0, result.Current, result.NextExp);

      level = -1;

      exp = result.Addition;
      AddExp(0);
    }

    public void Play(Action onComplete)
    {
      if(exp == 0)
      {
        if(onComplete != null)
        {
          onComplete();
        }

        return;
      }

      effectCounter = 0;
      SoundController.PlaySE(Sound.SE.CountUp);
      DOTween.To(() => 0, AddExp, exp, 0.5f).OnComplete(() =>
      {
        AddExp(exp);

        if (onComplete != null)
        {
          onComplete();
        }
      });
    }

    void AddExp(int value)
    {
      expManager.Addition = value;

      if (level != expManager.Level)
      {
        if (level != -1)
        {
          StartCoroutine(LevelUP());
        }

        level = expManager.Level;
        levelText.text = expManager.Level.ToString();
      }

      additionText.text = expManager.Addition.ToString();
      nextExpText.text = expManager.NextExp.ToString();
      gaugeRateText.text = expManager.ExpPercent.ToString();
      // Repeat wraps the rate into the range 0 to 1 so the gauge restarts at each level; a rate of
      // 1.25 fills a quarter of it.
      expGauge.fillAmount = Mathf.Repeat(expManager.AddRate, 1f);
    }

    IEnumerator LevelUP()
    {
      effectCounter++;
      SoundController.PlaySE(Sound.SE.LankUp);

      var obj = rankUpPrefab.CloneAsChildren(rankAnchor, CloneMode.FollowParent);
      var trans = obj.transform as RectTransform;
      // Making the effect the last sibling draws it above the other children under the anchor.
      trans.SetAsLastSibling();
      trans.localScale = Vector3.one;
      trans.anchoredPosition = new Vector2(50, -30);

      var anim = obj.GetComponent<Animator>();
      AnimatorStateInfo info;

      // The loop waits one frame before the first read so the new animator has updated, then
      // removes the effect once its state reaches normalized time 1.
      do
      {
        yield return null;
        info = anim.GetCurrentAnimatorStateInfo(0);
      } while (info.normalizedTime < 1f);

      Destroy(obj);
      effectCounter--;
    }
  }
}
