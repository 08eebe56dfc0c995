/*
 * Holds a set of FinishGirl images, gives access to one by index and can hide all of them at once.
 */
using UnityEngine;

namespace BattleEngine.UI
{
  public class RankGirls : MonoBehaviour
  {
    [SerializeField]
    FinishGirl[] girls;

    public FinishGirl this[int i] { get { return girls[i]; } }

    public void Clear()
    {
      foreach(var girl in girls)
      {
        girl.Clear();
      }
    }
  }
}
