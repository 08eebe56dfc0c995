/*
 * Plays a colored speed-line effect. Play builds the ShowEffect enumerator and Update steps it
 * once per frame, then deactivates the object when it ends. If the effect is already showing, it
 * first plays the Hide state to its end before changing color. It stays visible while the playing
 * callback returns true, then hides again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace BattleEngine.UI
{
  public class EnemySpecial : MonoBehaviour
  {
    [SerializeField] private SpeedLine speedLine = null;
    [SerializeField] private Image lineColor = null;
    [SerializeField] private Animator animator = null;

    private IEnumerator showEffect = null;

    public void SetActive(bool value) {
      gameObject.SetActive(value);
    }

    public void SetSpeedLine(Sprite[] sprites) {
      speedLine.SetSprites(sprites);
    }

    public void Play(ElementType type, System.Func<bool> playing) {
      Sprite sprite = BattleManager.Asset.LineColor(type);

      // Calling Play again replaces any effect that is running.
      showEffect = ShowEffect(sprite, playing);
      // Runs the first step at once, which activates an inactive object so that Update starts
      // stepping the enumerator.
      showEffect.MoveNext();
    }

    void Update() {
      if (showEffect != null) {
        // The enumerator finishing means the Hide state has played through, so the object is
        // switched off.
        if (!showEffect.MoveNext()) {
          showEffect = null;
          SetActive(false);
        }
      }
    }

    private IEnumerator ShowEffect(Sprite sprite, System.Func<bool> playing) {
      if (gameObject.activeSelf) {
        animator.SetBool("IsHide", true);

        // Waits until the Hide state has played through once, meaning normalizedTime has reached
        // 1.
        while (true) {
          var info = animator.GetCurrentAnimatorStateInfo(0);
          if (info.IsName("Hide")) {
            if (1f <= info.normalizedTime)
              break;
          }

          yield return null;
        }
      } else {
        SetActive(true);
      }

      lineColor.sprite = sprite;

      animator.SetBool("IsHide", false);

      // Stays shown for as long as the caller's callback reports that play is still going on.
      while (playing()) {
        yield return null;
      }

      animator.SetBool("IsHide", true);

      while (true) {
        var info = animator.GetCurrentAnimatorStateInfo(0);
        if (info.IsName("Hide")) {
          if (1f <= info.normalizedTime)
            break;
        }

        yield return null;
      }
    }
    }
}
