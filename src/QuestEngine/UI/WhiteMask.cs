namespace QuestEngine.UI
{
    using Nordatro;
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    /// <summary>
    /// Controls the alpha of a full-screen image. SetAlpha sets it at once, while FadeIn and
    /// FadeOut tween it to 1 or 0 over the given seconds. Only one fade runs at a time. Starting a
    /// fade kills the running one, and a killed tween's completion callback does not run.
    /// </summary>
    public class WhiteMask : MonoBehaviour
    {
        [SerializeField]
        private Image image;

        /// <summary>
        /// The running fade, which is null when idle.
        /// </summary>
        private Tween tweenBase;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetAlpha(float value)
        {
            Color color = image.color;
            color.a = value;
            image.color = color;
        }

        public void FadeIn(float time, Action onComplete)
        {
            if (tweenBase != null)
            {
                tweenBase.Kill();
            }

            tweenBase = image.DOFade(1, time);
            // Clearing the field on completion means a later fade finds no finished tween to kill.
            tweenBase.OnComplete(() =>
            {
                tweenBase = null;
                if (onComplete != null)
                {
                    onComplete();
                }
            });

            tweenBase.Play();
        }

        public void FadeOut(float time, Action onComplete)
        {
            if (tweenBase != null)
            {
                tweenBase.Kill();
            }

            tweenBase = image.DOFade(0, time);
            tweenBase.OnComplete(() =>
            {
                tweenBase = null;
                if (onComplete != null)
                {
                    onComplete();
                }
            });

            tweenBase.Play();

        }
    }
}
