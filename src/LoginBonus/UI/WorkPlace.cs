/*
 * Drives the login-bonus workplace screen. Setup reads LoginBonusManager's data and assets and
 * switches between two states: in the received state the title, figure and working label are
 * shown, and in the waiting state the reward icon, message and countdown are shown. It then
 * assigns the fixed sprites. Update counts nextTime down each frame into timerText. SpawnEffect
 * keeps a pool of effect objects under effectParent and reuses inactive ones, and DestroyEffect
 * tears that pool down.
 */
namespace LoginBonus.UI {
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;
  using UnityEngine.UI;

  public class WorkPlace : MonoBehaviour {
    [SerializeField]
    private GameObject uiReward;

    [SerializeField]
    private GameObject uiTitle;

    [SerializeField]
    private GameObject uiTimer;

    [SerializeField]
    private GameObject uiRidy;

    [SerializeField]
    private GameObject uiWork;

    [SerializeField]
    private Animator ridyAnimator;

    [SerializeField]
    private Image barImage;

    [SerializeField]
    private Image npcImage;

    [SerializeField]
    private Image ridyImage;

    [SerializeField]
    private Image effectImage1;

    [SerializeField]
    private Image effectImage2;

    [SerializeField]
    private Image titleImage;

    [SerializeField]
    private Image timeLabel;

    [SerializeField]
    private Image workLabel;

    [SerializeField]
    private Image rewardIcon;

    [SerializeField]
    private Text rewardMessage;

    [SerializeField]
    private Text timerText;

    [SerializeField]
    [Space(10)]
    private Transform effectParent;

    [SerializeField]
    private List<Transform> effects;

    /// <summary>
    /// Countdown target on the same scale as DateTime.Now.UnixTime(); a value of 0 or less switches
    /// the countdown off in Update.
    /// </summary>
    private int nextTime;
    /// <summary>
    /// Update steps each enumerator here once per frame and drops it as soon as its MoveNext
    /// returns false.
    /// </summary>
    private List<IEnumerator> playEffects = new List<IEnumerator>();

    public Animator RidyAnimator {
      get { return this.ridyAnimator; }
    }

    public void SetActive(bool value) {
      this.gameObject.SetActive(value);
    }

    public void Setup() {
      var LoginBonusAsset = LoginBonusManager.Asset;
      var Result = LoginBonusManager.Data.Result;

      // Effects start hidden on every Setup, whichever branch runs; EffectEnable(true) shows them
      // again.
      this.EffectEnable(false);

      if (LoginBonusManager.Data.IsReceived) {
        this.WorkingEnable(true);
        this.uiReward.SetActive(false);
        this.uiTimer.SetActive(false);
        this.uiTitle.SetActive(true);
        this.uiRidy.SetActive(true);
        // Zeroing nextTime stops Update from writing to timerText, which is hidden in this state
        // anyway.
        this.nextTime = 0;
      } else {
        this.WorkingEnable(false);
        this.uiReward.SetActive(true);
        this.uiTimer.SetActive(true);
        this.uiTitle.SetActive(false);
        this.uiRidy.SetActive(false);
        // A positive value starts the countdown that Update renders into timerText.
        this.nextTime = Result.next_receive_time;
        this.rewardIcon.sprite = LoginBonusManager.Asset.GetSprite(LoginBonusManager.Data.NextBonusSpriteName);
        this.rewardIcon.SetNativeSize();

        var timeZone = Result.next_time_zone;

        // Maps the zone string to a case; a null or unknown zone takes the else branch and clears
        // the message, so text from an earlier Setup does not linger.
        var timezoneDictionary = new Dictionary<string, int> {
          { "daytime", 0 },
          { "night", 1 },
        };

        int zone;

        if (timeZone != null && timezoneDictionary.TryGetValue(timeZone, out zone)) {
          // Cases 0 and 1 select fixed messages that differ only in the hour they name.
          switch (zone) {
            case 0:
              this.rewardMessage.text = "次はこれが\nもらえるってー!!\n4じくらいに\nまたきてねー♪";
              break;
            case 1:
              this.rewardMessage.text = "次はこれが\nもらえるってー!!\n16じくらいに\nまたきてねー♪";
              break;
          }
        } else {
          this.rewardMessage.text = string.Empty;
        }
      }

      // 仕事場
      this.barImage.sprite = LoginBonusAsset.GetSprite("bg_job_bar");
      // SetNativeSize after each sprite assignment resizes the Image to the sprite's pixel size,
      // so the layout follows the asset.
      this.barImage.SetNativeSize();
      // NPCフィギュア
      this.npcImage.sprite = LoginBonusAsset.GetSprite("chara_bar2");
      this.npcImage.SetNativeSize();
      // リディフィギュア
      this.ridyImage.sprite = LoginBonusAsset.GetSprite("chara_bar_ridy");
      this.ridyImage.SetNativeSize();
      // エフェクト
      this.effectImage1.sprite = LoginBonusAsset.GetSprite("effect_bar_1");
      this.effectImage1.SetNativeSize();
      this.effectImage2.sprite = LoginBonusAsset.GetSprite("effect_bar_2");
      this.effectImage2.SetNativeSize();
      // タイトルラベル
      this.titleImage.sprite = LoginBonusAsset.GetSprite("label_login_get");
      this.titleImage.SetNativeSize();
      // 時刻ラベル
      this.timeLabel.sprite = LoginBonusAsset.GetSprite("label_login_next");
      this.timeLabel.SetNativeSize();
      // 仕事中ラベル
      this.workLabel.sprite = LoginBonusAsset.GetSprite("text_working");
      this.workLabel.SetNativeSize();
    }

    public void WorkingEnable(bool value) {
      this.uiWork.SetActive(value);
    }

    public void EffectEnable(bool value) {
      this.effectParent.gameObject.SetActive(value);
    }

    public void DestroyEffect() {
      // Unity defers Destroy until the end of the frame, so the list is cleared explicitly; later
      // SpawnEffect calls then instantiate fresh objects.
      this.playEffects.Clear();

      foreach (var effect in this.effects) {
        Destroy(effect.gameObject);
      }

      this.effects.Clear();
    }

    public void SpawnEffect(Vector3 pos) {
      Transform parts = null;

      // 再利用
      for (int i = 0, imax = this.effects.Count; i < imax; ++i) {
        // Only effects whose own object is inactive are reused; active ones keep running, and the
        // first free one found is taken.
        if (this.effects[i].gameObject.activeSelf == false) {
          parts = this.effects[i];
          break;
        }
      }

      if (parts == null) {
        // With no free effect, a new instance is parented under effectParent, drawn at sorting
        // order 1 on the Default layer and added to the pool so later calls can reuse it.
        var efeect = LoginBonusManager.Asset.EffectObject();
        parts = Instantiate(efeect).transform;

        parts.SetParent(this.effectParent);

        var renderer = parts.GetComponent<SpriteRenderer>();
        renderer.sortingLayerName = "Default";
        renderer.sortingOrder = 1;

        this.effects.Add(parts);
      }

      // Scale and position are reset on every spawn because a reused instance keeps the values
      // from its last use.
      parts.localScale = Vector3.one * 3f;
      parts.position = pos;
      parts.gameObject.SetActive(true);
    }

    private void Update() {
      if (0 < this.nextTime) {
        var now = DateTime.Now.UnixTime();
        // Clamping at 0 means a target already passed shows 00:00:00 once, and setting nextTime to
        // 0 stops further updates. For example, nextTime - now = 3661 gives TimeSpan(0, 0, 3661),
        // which is 1 h 1 min 1 s, formatted by ToStringView.
        var diff = Mathf.Max(0, this.nextTime - now);

        if (diff == 0) {
          this.timerText.text = "00:00:00";
          this.nextTime = 0;
        } else {
          var span = new TimeSpan(0, 0, diff);
          this.timerText.text = span.ToStringView();
        }
      }

      if (0 < this.playEffects.Count) {
        // A single RemoveAll pass both advances each enumerator one step and discards those that
        // have finished.
        this.playEffects.RemoveAll((effect) => effect.MoveNext() == false);
      }
    }
  }
}
