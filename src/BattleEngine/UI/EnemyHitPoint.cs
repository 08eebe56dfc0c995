/*
 * Shows one enemy's HP panel and keeps it in sync with that enemy. Setup binds an enemy, or null
 * to clear the panel, and resets the life icons, the target marker and the guard frame. Each
 * frame, Update reads the enemy's data to refresh the HP gauge, the guard level icons, the break
 * timer and the wait bar. It also starts the break or lock animation when the guard break state
 * changes. An HP value above 1 counts extra lives: its fractional part fills the bar and its
 * integer part sets how many life icons show. The HP tween, the guard frame sequence and the
 * marker move share state through currentFill/fillAmount, isBreak and the two tween fields.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace BattleEngine.UI
{
  public class EnemyHitPoint : MonoBehaviour
  {
    [SerializeField] private Text enemyName = null;
    [SerializeField] private Image element = null;
    [SerializeField] private Image gauge = null;
    [SerializeField] private Image guardGauge = null;
    [SerializeField] private Image waitProgress = null;
    [SerializeField] private Transform guardFlame = null;
    [SerializeField] private CanvasGroup guardTop = null;
    [SerializeField] private CanvasGroup guardBottom = null;
    [SerializeField] private Image[] guardLevels = null;
    [SerializeField] private Lifestock[] lifestocks = null;

    /// <summary>
    /// Null means no enemy is bound, and Update then shows the empty guard state.
    /// </summary>
    private Enemy enemy = null;

    /// <summary>
    /// Mirrors the pose the guard frame is showing, so Update starts an animation only when the
    /// enemy's break state differs from it.
    /// </summary>
    private bool isBreak = false;
    /// <summary>
    /// Number of guard level icons currently active, cached so SetGuardRate touches objects only
    /// when the count changes.
    /// </summary>
    private int showLevel = 0;

    /// <summary>
    /// currentFill is the last HP value requested; fillAmount is the raw value on screen, and the
    /// HP tween starts from it.
    /// </summary>
    private float currentFill = 0f;
    private float fillAmount = 0f;
    private int lifeCount = 0;

    private Tween gaugeTween;
    /// <summary>
    /// While this is non-null the marker is sliding, and Update does not snap it.
    /// </summary>
    private Tween targetTween;

    private Transform guardTopTrans;
    private Transform guardBottomTrans;
    private Vector3 guardTopPos;
    private Vector3 guardBottomPos;

    private DG.Tweening.Sequence flameTween;

    private EnemyStatus enemyStatus;

    public Enemy Enemy {
      get { return enemy; }
    }

    /// <summary>
    /// Caches the rest positions of the two guard halves, which the purge, lock and Reset poses
    /// offset from. This must run before Setup, because Setup(null) calls GuardFlameLock.
    /// </summary>
    void Awake() {
      guardTopTrans = guardTop.transform;
      guardTopPos = guardTopTrans.localPosition;
      guardBottomTrans = guardBottom.transform;
      guardBottomPos = guardBottomTrans.localPosition;

      enemyStatus = BattleManager.UI.Root.EnemyStatus;

      foreach (var iter in lifestocks)
        iter.SetActive(false);

      Setup(null, false);
    }

    public void SetActive(bool value) {
      gameObject.SetActive(value);
    }

    void Update() {
      if (enemy == null) {
        // With no enemy, a rate of 1 inverts to 0, so ceil(0) = 0 guard icons show.
        SetGuardRate(1f);

        enemyStatus.Reset();
      } else {
        UpdateHP(enemy.Data.HpGauge);
        SetGuardRate(enemy.Data.Guard.GuardRate);

        enemyStatus.SetMez(enemy.Data.IsMez);
        

        guardGauge.fillAmount = enemy.Data.Guard.BreakTimerRate;
        waitProgress.fillAmount = enemy.State.WaitCountRate;

        // Purge and lock set isBreak at once, so the animation starts only once per transition.
        if (isBreak != enemy.Data.Guard.IsBreak) {
          if (enemy.Data.Guard.IsBreak)
            GuardFlamePurge();
          else
            GuardFlameLock();
        }

        // Keeps the marker on the enemy's center every frame unless its move tween is running.
        if (targetTween == null) {
          var target = BattleManager.UI.Root.Battle.TargetMarker;
          target.MyRect.position = enemy.UIAdversarial.CenterPosition;
        }
      }
    }

    public void EnableRandomTarget(bool value) {
      BattleManager.Data.Basic.RandomTarget = value;
      // The marker stays visible when no enemy is bound or random targeting is on.
      bool isOn = enemy == null || value;
      BattleManager.UI.Root.Battle.TargetMarker.SetVisible(isOn);

      if (enemy != null)
        enemy.UIAdversarial.SelectEnable(value);
    }

    public void Setup(Enemy enemy, bool startup) {
      // Binding the same enemy again does nothing; a null argument always goes through and clears
      // the panel.
      if (enemy != null && this.enemy != null && this.enemy == enemy)
        return;

      this.enemy = enemy;
      lifeCount = 0;

      foreach (var iter in lifestocks)
        iter.SetActive(false);

      // Kill does not fire OnComplete, so the field is cleared here by hand.
      if (targetTween != null)
        targetTween.Kill();
      targetTween = null;

      var target = BattleManager.UI.Root.Battle.TargetMarker;

      if (enemy == null) {
        enemyName.text = string.Empty;
        waitProgress.fillAmount = 0f;

        enemyStatus.Reset();

        UpdateHP(0f);
        SetupElement(0);
        GuardFlameLock();

        target.SetVisible(true);
      } else {
        this.enemyName.text = enemy.Data.Name;
        enemyStatus.SetMez(enemy.Data.IsMez);

        SetupElement((int)enemy.Data.ElementId);

        Reset(enemy.Data.Guard.IsBreak);

        // On startup the gauge animates from what it shows now; otherwise it snaps to the current
        // HP and life count.
        if (startup) {
          UpdateHP(enemy.Data.HpGauge, true);
        } else {
          if (gaugeTween != null) {
            gaugeTween.Kill();
            gaugeTween = null;
          }
          SetFill(enemy.Data.HpGauge);
          SetLife(enemy.Data.Life);
          // Storing the value makes the next UpdateHP with the same HP return early, with no
          // tween.
          currentFill = enemy.Data.HpGauge;
        }

        // A visible marker jumps to the new enemy, and its visibility follows the random target
        // flag; a hidden marker slides there over 0.1s.
        if (target.IsVisible) {
          target.SetVisible(BattleManager.Data.Basic.RandomTarget);
          target.MyRect.position = enemy.UIAdversarial.CenterPosition;
        } else {
          targetTween = target.MyRect.DOMove(enemy.UIAdversarial.CenterPosition, 0.1f);
          targetTween.OnComplete(() => { targetTween = null; });
        }
      }
    }

    /// <summary>
    /// Example with startup and value 2.3: singleRate is 0.3, the bar grows in proportion toward
    /// 0.3, and ceil(2.3) - 1 = 2 life icons show. With value 3.0 the fraction is below 0.0001, so
    /// singleRate is 1 and the bar ends full.
    /// </summary>
    private void UpdateHP(float value, bool startup = false) {
      if (currentFill == value)
        return;

      currentFill = value;

      if (gaugeTween != null) {
        gaugeTween.Kill();
        gaugeTween = null;
      }

      float singleRate = value;
      if (startup && 1f < singleRate) {
        singleRate = Mathf.Abs(value - Mathf.Floor(value));
        singleRate = (singleRate < 0.0001f) ? 1f : singleRate;
      }

      var setter = new DG.Tweening.Core.DOSetter<float>((float tweenValue) => {
        if (startup) {
          SetFill(tweenValue / value * singleRate);
        } else {
          SetFill(tweenValue);
        }

        UpdateLife(Mathf.Max(0, Mathf.CeilToInt(tweenValue) - 1));
      });

      // Takes 3 seconds per whole gauge unit, capped at 3; for example, going from 1.0 to 0.6
      // takes 1.2s.
      float duration = Mathf.Min(3f, Mathf.Abs(fillAmount - value) * 3f);
      gaugeTween = DOTween.To(() => fillAmount, setter, currentFill, duration);
      gaugeTween.SetEase(Ease.OutSine);

      gaugeTween.OnComplete(() => {
        // Snaps to the exact target value, so the bar ends on the fractional part of currentFill.
        SetFill(currentFill);
        gaugeTween = null;
      });
    }

    /// <summary>
    /// fillAmount keeps the raw value, while the image shows only its fractional part. A whole
    /// number above zero shows a full bar: 1.25 shows 0.25, 2.0 shows 1, and 0 shows 0.
    /// </summary>
    private void SetFill(float value) {
      fillAmount = value;

      float a = Mathf.Repeat(value, 1f);
      if (a == 0f && 0f < value)
        a = 1f;
      gauge.fillAmount = a;
    }

    /// <summary>
    /// Used while tweening: icons past the count are hidden through SetHide rather than
    /// deactivated, unlike SetLife, which switches them off outright.
    /// </summary>
    private void UpdateLife(int value) {
      if (lifeCount == value)
        return;
      lifeCount = value;

      for (int i = 0; i < lifestocks.Length; ++i) {
        if (i < value) {
          lifestocks[i].SetActive(true);
          lifestocks[i].SetHide(false);
        } else {
          lifestocks[i].SetHide(true);
        }
      }
    }

    private void SetLife(int value) {
      if (lifeCount == value)
        return;
      lifeCount = value;

      for (int i = 0; i < lifestocks.Length; ++i)
        lifestocks[i].SetActive(i < value);
    }

    /// <summary>
    /// The bar fills as guard drops. With 4 icons and a rate of 0.6, the inverted value 0.4 divided
    /// by 0.25 gives ceil(1.6) = 2 icons.
    /// </summary>
    public void SetGuardRate(float rate) {
      rate = Mathf.Clamp01(rate);
      rate = 1f - rate;

      float unit = 1f / guardLevels.Length;
      int level = Mathf.CeilToInt(rate / unit);

      if (showLevel == level)
        return;
      showLevel = level;

      for (int i = 0; i < guardLevels.Length; ++i)
        guardLevels[i].gameObject.SetActive(i < showLevel);
    }

    private void SetupElement(int id) {
      // An id of zero or below hides the element icon.
      if (0 < id) {
        element.enabled = true;
        element.sprite = Nordatro.UI.IconAtlas.ElementNoFlameIcon(id);
        element.SetNativeSize();
      } else {
        element.enabled = false;
      }
    }

    /// <summary>
    /// Shakes the frame for 0.2s while the halves spread 20 units apart over 0.8s, and fades them
    /// out from 0.4s to 0.8s. On completion, Reset(true) pins the final pose.
    /// </summary>
    private void GuardFlamePurge() {
      if (flameTween != null)
        flameTween.Kill();

      isBreak = true;

      var top = guardTopPos;
      top.y += 20f;

      var bottom = guardBottomPos;
      bottom.y -= 20f;

      flameTween = DOTween.Sequence();
      flameTween.Append(guardFlame.DOShakePosition(0.2f, 10f, 40, 90f));
      flameTween.Join(guardTopTrans.DOLocalMove(top, 0.8f).SetEase(Nordatro.Curve.EnemyGuardFlamePurge));
      flameTween.Join(guardBottomTrans.DOLocalMove(bottom, 0.8f).SetEase(Nordatro.Curve.EnemyGuardFlamePurge));
      flameTween.Insert(0.4f, guardTop.DOFade(0f, 0.4f));
      flameTween.Insert(0.4f, guardBottom.DOFade(0f, 0.4f));
      flameTween.OnComplete(() => {
        flameTween = null;
        Reset(true);
      });
    }

    /// <summary>
    /// Reverses the purge over 0.6s: the halves return to rest and fade fully in, then Reset(false)
    /// pins the pose.
    /// </summary>
    private void GuardFlameLock() {
      if (flameTween != null)
        flameTween.Kill();

      isBreak = false;

      flameTween = DOTween.Sequence();
      flameTween.Append(guardTopTrans.DOLocalMove(guardTopPos, 0.6f).SetEase(Nordatro.Curve.EnemyGuardFlamePurge));
      flameTween.Join(guardBottomTrans.DOLocalMove(guardBottomPos, 0.6f).SetEase(Nordatro.Curve.EnemyGuardFlamePurge));
      flameTween.Join(guardTop.DOFade(1f, 0.6f));
      flameTween.Join(guardBottom.DOFade(1f, 0.6f));
      flameTween.OnComplete(() => {
        flameTween = null;
        Reset(false);
      });
    }

    /// <summary>
    /// Kills any running sequence and snaps straight to the end pose of broken or locked. The
    /// completion handlers clear flameTween first, so this Kill does not hit the sequence that is
    /// finishing.
    /// </summary>
    private void Reset(bool isBreak) {
      if (flameTween != null)
        flameTween.Kill();

      guardFlame.localPosition = Vector3.zero;

      if (isBreak) {
        guardTop.alpha = 0f;
        guardBottom.alpha = 0f;

        var top = guardTopPos;
        top.y += 20f;
        guardTopTrans.localPosition = top;

        var bottom = guardBottomPos;
        bottom.y -= 20f;
        guardBottomTrans.localPosition = bottom;
      } else {
        guardTop.alpha = 1f;
        guardBottom.alpha = 1f;
        guardTopTrans.localPosition = guardTopPos;
        guardBottomTrans.localPosition = guardBottomPos;
      }

      this.isBreak = isBreak;
        }
    }
}
