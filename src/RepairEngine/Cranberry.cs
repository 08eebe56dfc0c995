/*
 * Plays a character cut-in over the repair screen. CutIn picks a voice by whether RepairMaker
 * reports full and shows the tap receiver. FadeIn then slides the texture along a curve, snaps it,
 * briefly reshapes it and hands off to FadeOut. FadeOut waits 2.3 seconds, fades and drops the
 * sprite 100 units over 0.3 seconds, then invokes the caller's callback and tidies up. StopEffect,
 * reached by tapping either the cut-in or its receiver, cancels running tweens and does a
 * one-second fade and drop instead; both drops start from fadeOutEndPoint, which is set when the
 * slide ends.
 */
using System;
using System.Collections.Generic;
using Nordatro;
using UnityEngine;

namespace RepairEngine
{
    public class Cranberry : MonoBehaviour
    {
        [SerializeField] private Transform rootTrans;
        [SerializeField] private UITexture cran;
        [SerializeField] private GameObject cranReceiver;
        private int count;
        /// <summary>
        /// Local position captured at the end of the slide; it stays zero until the first slide
        /// completes, so an earlier StopEffect drops to y = -100.
        /// </summary>
        private Vector3 fadeOutEndPoint;
        private float timer;
        private int shrinkSizeH = 30;
        private int shrinkSizeW = 20;
        private int voiceAssetId = 2016;
        private int voiceId1 = 11;
        private int voiceId2 = 12;

        private readonly Vector3 startPoint = new Vector3(0.9094903f, -0.4884007f, 0f);

        private void OnClick()
        {
            StopEffect();
        }

        public void StopEffect()
        {
            var duration = 1;
            var endPoint = fadeOutEndPoint.y - 100;
            cran.transform.position = startPoint;
            SingletonMonoBehaviour<RepairMaker>.Instance.CranberryFaceChange(true);
            cranReceiver.SetActive(false);
            // The cut-in's running tweens (slide, shrink, the delayed fade-out) are cancelled
            // before the fade and drop start, so those two run to their end.
            LeanTween.cancel(gameObject);

            var descr = LeanTween.value(gameObject, delegate(float v) { cran.alpha = v; }, 1, 0, duration);
            LeanTween.moveLocalY(gameObject, endPoint, duration);

            descr.onComplete = () => { cran.gameObject.SetActive(false); };
            SoundController.StopVoice(voiceAssetId, voiceId1);
            SoundController.StopVoice(voiceAssetId, voiceId2);
        }

        public void ReceiverEnable(bool value)
        {
            cranReceiver.SetActive(value);
        }

        public void CutIn(Action callback)
        {
            cran.MakePixelPerfect();
            cran.enabled = true;
            // Voice 12 plays when RepairMaker.IsFull is true, otherwise voice 11; StopEffect stops
            // both ids, so either choice is silenced.
            if (SingletonMonoBehaviour<RepairMaker>.Instance.IsFull)
                SoundController.PlayVoice(2016, 12);
            else
                SoundController.PlayVoice(2016, 11);
            cranReceiver.SetActive(true);
            FadeIn(callback);
        }

        private void FadeIn(Action callback)
        {
            var duration = 0.5f;
            var animList = new List<Vector3>();
            var start1 = startPoint;
            var start2 = new Vector3(0.2811951f, -0.4884007f, 0f);
            var controlPoint = new Vector3(0.571986f, -0.3198594f, 0f);
            start1 += rootTrans.transform.position;
            start2 += rootTrans.transform.position;
            controlPoint += rootTrans.transform.position;

            // The first and last points are doubled because LeanTween's spline treats its end
            // points as control handles; the curve runs start1, controlPoint, start2.
            animList.Add(start1);
            animList.Add(start1);
            animList.Add(controlPoint);
            animList.Add(start2);
            animList.Add(start2);

            cran.alpha = 1;
            cran.gameObject.SetActive(true);
            var moveSpline = LeanTween.moveSpline(cran.gameObject, animList.ToArray(), duration);
            moveSpline.onComplete = () =>
            {
                transform.position = start2;
                fadeOutEndPoint = new Vector3(transform.localPosition.x, transform.localPosition.y,
                    transform.localPosition.z);
                // Over 0.2 seconds the height grows by 30 and the width shrinks by 20 / 2 = 10 in
                // integer division, so 200x300 becomes 190x330, while the texture rises 15 units.
                LeanTween.value(gameObject, delegate(float w) { cran.height = (int) w; }, cran.height,
                    cran.height + shrinkSizeH, 0.2f);

                LeanTween.value(gameObject, delegate(float w) { cran.width = (int) w; }, cran.width,
                    cran.width - shrinkSizeW / 2, 0.2f);

                LeanTween.moveLocalY(cran.gameObject, cran.gameObject.transform.localPosition.y + shrinkSizeH / 2,
                    0.2f);

                FadeOut(callback);
            };
        }

        private void FadeOut(Action callback)
        {
            var duration = 0.3f;
            var endPoint = fadeOutEndPoint.y - 100;
            var delay = 2.3f;
            var descr = LeanTween.value(gameObject, delegate(float v) { cran.alpha = v; }, 1, 0, duration);
            var descr2 = LeanTween.moveLocalY(gameObject, endPoint, duration);

            // The 2.3 second delay keeps the cut-in on screen; with the 0.5 second slide, the
            // whole cut-in lasts about 3.1 seconds.
            descr.delay = delay;
            descr2.delay = delay;

            descr2.onComplete = () =>
            {
                // callback runs before StopEffect so the caller continues even though StopEffect
                // cancels the cut-in's tweens.
                callback();
                StopEffect();
                cranReceiver.SetActive(false);
                cran.gameObject.SetActive(false);
            };
        }
    }
}
