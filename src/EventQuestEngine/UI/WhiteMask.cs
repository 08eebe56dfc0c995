/*
 * Fades a white mask image's alpha. FadeIn and FadeOut share one tween slot, and starting either
 * kills the running tween first. Only the latest fade completes and calls back, because a killed
 * fade's onComplete is not run. SetAlpha sets the alpha at once without touching the slot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace EventQuestEngine.UI
{
    public class WhiteMask : MonoBehaviour
    {
        [SerializeField]
        Image image = default;
        Tween tweenBase = null;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetAlpha(float value)
        {
            var color = image.color;
            color.a = value;
            image.color = color;
        }

        public void FadeIn(float time, Action onComplete)
        {
            if(tweenBase != null)
            {
                tweenBase.Kill();
            }

            tweenBase = image.DOFade(1f, time)
            .OnComplete(() =>
            {
                // The slot is cleared before the callback, so a new fade started by the callback
                // keeps its tween.
                tweenBase = null;
                if(onComplete != null) onComplete.Invoke();
            });
            tweenBase.Play();
        }

        public void FadeOut(float time, Action onComplete)
        {
            if(tweenBase != null)
            {
                tweenBase.Kill();
            }

            tweenBase = image.DOFade(0f, time)
            .OnComplete(() =>
            {
                tweenBase = null;
                if(onComplete != null) onComplete.Invoke();
            });
            tweenBase.Play();
        }
    }
}
