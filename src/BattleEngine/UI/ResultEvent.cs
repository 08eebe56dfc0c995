/*
 * Tap handler for the result screen: a click clears the result state's tap-wait flag and does
 * nothing if the flag is already off.
 */
using UnityEngine;

namespace BattleEngine.UI
{
  public class ResultEvent : MonoBehaviour
  {
    public void SetActive(bool value)
    {
      gameObject.SetActive(value);
    }

    public void OnClick()
    {
      if (BattleManager.SceneState.Result.IsTapWait)
      {
        BattleManager.SceneState.Result.IsTapWait = false;
      }
    }
  }
}
