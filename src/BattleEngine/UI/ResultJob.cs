/*
 * Shows one partner's job experience gain on the result screen. Setup loads the partner image and
 * an ExpManager from the result, ShowExp plays the entry animation, and Play counts the gained
 * experience up over half a second. Each counted value passes through AddExp, which feeds the
 * ExpManager and refreshes the level, gained and next-needed texts. Whenever the reported level
 * changes during the count, a level-up effect runs, and IsEffect stays true until every such
 * effect has finished.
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
  public class ResultJob : MonoBehaviour
  {
    [SerializeField]
    Animator animator;
    [SerializeField]
    RawImage character;
    [SerializeField]
    Text additionText;
    [SerializeField]
    Text levelText;
    [SerializeField]
    Text nextExpText;

    ExpManager expManager;
    float exp;
    int level;
    int effectCounter;

    public bool IsActive { get { return gameObject.activeSelf; } }
    public bool IsEffect { get { return 0 < effectCounter; } }

    public void SetActive(bool value)
    {
      gameObject.SetActive(value);
      character.enabled = value;
    }

    public void Setup(ResultPlayer result)
    {
      SetActive(true);
      var textureId = (int)result.Battle.Data.TextureId;
      character.enabled = true;
      character.texture = BattleManager.Asset.PartnerStand(textureId);
      character.SetNativeSize();

      expManager = new ExpManager(result.JobLevel, result.JobMaxLevel, result.JobExpCurrent, result.NextExp);

      // The value -1 means no level is shown yet, so the first AddExp writes the level text
      // without starting a level-up effect.
      level = -1;

      exp = result.JobExpAddition;
      AddExp(0);
    }

    public IEnumerator ShowExp()
    {
      animator.SetBool("IsShow", true);

      while (true)
      {
        var info = animator.GetCurrentAnimatorStateInfo(0);
        if (info.IsName("Show") && 1f <= info.normalizedTime)
        {
          break;
        }

        yield return null;
      }
    }

    public void Play(Action onComplete)
    {
      effectCounter = 0;

      if(exp == 0f)
      {
        if (onComplete != null)
        {
          onComplete();
        }

        return;
      }

      SoundController.PlaySE(Sound.SE.CountUp);
      // OnComplete applies the full value once more so the texts end exactly at exp before the
      // callback runs.
      DOTween.To(() => 0f, AddExp, exp, 0.5f).OnComplete(() =>
      {
        AddExp(exp);

        if (onComplete != null)
        {
          onComplete();
        }
      });
    }

    void AddExp(float value)
    {
      // The cast truncates toward zero, so a tweened 12.7 counts as 12.
      expManager.Addition = (int)value;

      if (level != expManager.Level)
      {
        if (level != -1)
        {
          StartCoroutine(LevelUP());
        }

        level = expManager.Level;

        levelText.text = level + "/" + expManager.MaxLevel;
      }

      additionText.text = expManager.Addition.ToString();

      var next = expManager.NextExp;

      // A NextExp of -1 hides the next-needed text, and nothing in AddExp shows it again.
      if (next == -1)
      {
        nextExpText.gameObject.SetActive(false);
      }
      else
      {
        nextExpText.text = expManager.NextExp.ToString();
      }
    }

    IEnumerator LevelUP()
    {
      effectCounter++;

      var trans = transform as RectTransform;
      var character = BattleManager.UI.Root.Battle.Result.Character;
      var show = character.ShowLevelUP(trans.anchoredPosition.x);

      while (show.MoveNext())
      {
        yield return null;
      }

      effectCounter--;
    }
  }
}
