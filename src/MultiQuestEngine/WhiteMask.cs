/*
 * Fades a mask image's alpha: FadeIn tweens it to 1 and FadeOut to 0 over a given time, while
 * SetAlpha sets it directly. Only one fade runs at a time. Starting a new fade kills the running
 * tween without completing it, so the interrupted fade's callback never runs.
 */
using DG.Tweening;
using DG.Tweening.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MultiQuestEngine
{
    /// <summary>
    /// シーン切り替えで使用するホワイトマスクスクリプト.
    /// </summary>
    public class WhiteMask : MonoBehaviour
    {
        /// <summary>Inspectorでセットされるマスクのイメージコンポーネント.</summary>
        [SerializeField]
        private Image image;

        /// <summary>フェード用Tween.</summary>
        private Tween tweenBase;

        /// <summary>アクティブ化.</summary>
        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        /// <summary>アルファ値の設定.</summary>
        public void SetAlpha(float value)
        {
            Color color = image.color;
            color.a = value;
            image.color = color;
        }

        /// <summary>フェードイン開始.</summary>
        public void FadeIn(float time, Action onComplete)
        {
            if (this.tweenBase != null)
            {
                // Kill(false) stops the tween without jumping to its end, so the earlier
                // onComplete is skipped.
                this.tweenBase.Kill(false);
            }

            // DOFade starts from the image's current alpha, so a fade interrupted halfway
            // continues from where it stopped.
            this.tweenBase = image.DOFade(1.0f, time)
                .OnComplete(() =>
                {
                    // The field is cleared before the callback, so a new fade started from inside
                    // onComplete keeps its tween reference.
                    this.tweenBase = null;
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
            this.tweenBase.Play();
        }

        /// <summary>フェードアウト開始.</summary>
        public void FadeOut(float time, Action onComplete)
        {
            if (this.tweenBase != null)
            {
                this.tweenBase.Kill(false);
            }

            this.tweenBase = image.DOFade(0.0f, time)
                .OnComplete(() =>
                {
                    this.tweenBase = null;
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
            this.tweenBase.Play();
        }
    }
}
