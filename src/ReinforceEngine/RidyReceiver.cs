/*
 * Handles a click on the receiver: it hides itself and the image, tweens the image alpha to 0 over
 * 0.3 s, and stops voice 14 of asset 2001.
 */
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
  public class RidyReceiver: MonoBehaviour
  {
    [SerializeField] private UITexture ridy;

    // 通信アセット(チュートリアルリディー)
    private int voiceAssetId = 2001;

    // 通信アセット(チュートリアルリディー)の番号
    private int voiceId = 14;

    // ReceiverのColiderが動作してFadeOutを実行
    private void OnClick()
    {
      gameObject.SetActive(false);
      ridy.gameObject.SetActive(false);
      var tween = LeanTween.value(gameObject, (float v) =>
        {
          ridy.alpha = v;
        }, ridy.alpha, 0f, 0.3f);
      tween.onComplete = () =>
      {
        ridy.gameObject.SetActive(false);
      };
      SoundController.StopVoice(voiceAssetId, voiceId, 0);
    }
  }
}
