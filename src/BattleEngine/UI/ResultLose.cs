/*
 * Plays the defeat animation. IsPlaying reports true while the panel is active and layer 0's
 * current state has not yet reached the end of its first play.
 */
using UnityEngine;

namespace BattleEngine.UI
{
  public class ResultLose : MonoBehaviour
  {
    [SerializeField]
    Animator animator;

    public void SetActive(bool value)
    {
      gameObject.SetActive(value);
    }

    public bool IsPlaying()
    {
      if (!gameObject.activeSelf)
      {
        return false;
      }

      if (animator.layerCount == 0)
      {
        return false;
      }

      var state = animator.GetCurrentAnimatorStateInfo(0);
      return state.normalizedTime < 1f;
    }
  }
}
