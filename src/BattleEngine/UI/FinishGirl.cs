/*
 * Shows a character image that can be cleared again or set bobbing forever. Float eases the image
 * 20 units above its current height over 4 seconds, then back down, endlessly.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace BattleEngine.UI
{
  public class FinishGirl : MonoBehaviour
  {
    [SerializeField]
    RawImage image;

    public void Float()
    {
      float current = image.transform.localPosition.y + 20f;
      image.transform.DOLocalMoveY(current, 4f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }

    public void SetImage(Texture2D texture)
    {
      image.texture = texture;
      image.enabled = true;
    }

    public void Clear()
    {
      image.texture = null;
      image.enabled = false;
    }
  }
}
