/*
 * Drives the Ridy cut-in. CutIn resets the image at a fixed start point, picks one of two voices
 * from ReinforceScene.Instance.IsReinforce, and sends the image along a spline to its rest point.
 * There it squashes briefly, waits 2.3 s, then fades out while this transform drops 100 before the
 * caller's callback runs. OnClick instead ends the effect with a 1 s fade and stops the voice.
 */
using UnityEngine;
using System.Collections.Generic;
using Nordatro;

namespace ReinforceEngine
{
  public class Ridy: MonoBehaviour
  {
    [SerializeField] Transform rootTrans;
    [SerializeField] private UITexture ridy;
    [SerializeField] private GameObject ridyReceiver;

    private int count = 0;
    private float timer = 0;
    private Vector3 fadeOutEndPoint = new Vector3();
    private float groundY =  -0.45f;
    private float stepStartX = 0.85f;

    // 顔を変化する際にそれぞれ横と縦のサイズを変更
    private int shrinkSizeH = 30;
    private int shrinkSizeW = 20;

    // 通信アセット(チュートリアルリディー)
    private int voiceAssetId = 2001;

    // 通信アセット(チュートリアルリディー)の番号
    private int voiceId = 14;

    // 強化が進んだ状態で流す音声
    private int[] voiceAssetIds = new int[] {14, 47};

    private void Update()
    {

    }

    // リディー登場ギミック
    public void CutIn(System.Action callback)
    {
      ReinforceMaker.Instance.ReinforceUIParts.RidyFaceChagne(false);
      ridy.gameObject.SetActive(false);

      // The start point is in world units (0.85, -0.45), but FadeIn immediately moves the image
      // along the spline.
      ridy.transform.position = new Vector3(stepStartX, groundY, 0);
      ridy.MakePixelPerfect();
      ridyReceiver.SetActive(true);
      ridy.alpha = 1f;
      if (ReinforceScene.Instance.IsReinforce)
        SoundController.PlayVoice(voiceAssetId, voiceAssetIds[0], false);
      else
        SoundController.PlayVoice(voiceAssetId, voiceAssetIds[1], false);

      FadeIn(callback);
    }

    // リディーをfadeInさせる
    private void FadeIn(System.Action callback)
    {
      var path = new List<Vector3>();
      // Spline points are offsets from rootTrans, so the path follows wherever the root sits.
      var apex1 = new Vector3( 0.9094903f, -0.4884007f, 0f) + rootTrans.transform.position;
      var end = new Vector3(0.2811951f, -0.4884007f, 0f) + rootTrans.transform.position;
      var apex2 = new Vector3(0.571986f, -0.3198594f, 0f) + rootTrans.transform.position;
      // １個目の引数は一回使われて変数としてに使われないため、重複して記載する必要がある
      path.Add(apex1);
      path.Add(apex1);
      path.Add(apex2);
      path.Add(end);
      // ラストも同じ理由で重複
      path.Add(end);

      ridy.gameObject.SetActive(true);
      var tween = LeanTween.moveSpline(ridy.gameObject, path.ToArray(), 0.5f);
      tween.onComplete = () =>
      {
        // リディーの位置を停止させて、0.2秒間でウインクさせる
        transform.position = end;
        fadeOutEndPoint = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        // Worked: the height grows by 30 and the width shrinks by 10 (20/2) over 0.2 s, while the
        // image rises 15 (30/2).
        LeanTween.value(gameObject, (float w) => {
          ridy.height = (int)w;
        }, ridy.height, ridy.height + shrinkSizeH, 0.2f);
        LeanTween.value(gameObject, (float w) => {
          ridy.width = (int)w;
        }, ridy.width, ridy.width - (shrinkSizeW / 2), 0.2f);
        LeanTween.moveLocalY(ridy.gameObject, ridy.gameObject.transform.localPosition.y + (shrinkSizeH / 2), 0.2f);
        // FadeOut is called at once, but its tweens are delayed 2.3 s.
        FadeOut(callback);
      };
    }

    //リディーをfadeOutさせる
    private void FadeOut(System.Action callback)
    {
      var fadeOutTime = 0.3f;
      // ウィンドウサイズを変更すると、オブジェクトの配置がずれるため、処理を一つ追加する
      var fadeOutEndY = fadeOutEndPoint.y - 100f;
      // 2.3秒間不動
      var wait = 2.3f;
      var tween = LeanTween.value(gameObject, (float v) => {
        ridy.alpha = v;
      }, 1f, 0f, fadeOutTime);
      // The alpha tween fades the image, while this tween moves this transform 100 below the
      // recorded base.
      var tween2 = LeanTween.moveLocalY(gameObject, fadeOutEndY, fadeOutTime);
      tween.delay = wait;
      tween2.delay = wait;
      tween2.onComplete = () =>
      {
        // The callback runs before the receiver and image are hidden.
        callback();
        ridyReceiver.SetActive(false);
        ridy.gameObject.SetActive(false);
      };
    }

    // リディーのギミックを終わらせて、FadeOutさせる
    private void StopEffect()
    {
      var fadeOutTime = 1f;
      var fadeOutEndPosY = fadeOutEndPoint.y - 100f;
      ridyReceiver.SetActive(false);
      ReinforceMaker.Instance.ReinforceUIParts.RidyFaceChagne(true);
      // The fade starts from the current alpha, so a stop during an earlier fade continues from
      // that value.
      var tween = LeanTween.value(gameObject, (float v) =>
        {
          ridy.alpha = v;
        }, ridy.alpha, 0f, fadeOutTime);
      LeanTween.moveLocalY(gameObject, fadeOutEndPosY, fadeOutTime);
      tween.onComplete = () =>
      {
        ridy.gameObject.SetActive(false);
      };
      SoundController.StopVoice(voiceAssetId, voiceId, 0);
    }

    // ReceiverのColiderが動作
    private void OnClick()
    {
      StopEffect();
    }

  }
}
