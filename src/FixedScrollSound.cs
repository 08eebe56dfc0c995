/*
 * Plays a slide sound when a drag of the FixedScrollRect on the same object ends after moving more
 * than NextScrollDelta. It calls SoundController.PlaySE with SlideIn when the position decreased
 * and SlideOut otherwise.
 */
using Nordatro;
using UnityEngine;

public class FixedScrollSound : MonoBehaviour
{
    private FixedScrollRect scrollRect;

    // ドラッグ開始か終了かを判定するフラグ
    private bool dragged;

    private float startPosition;

    private void Awake()
    {
        this.scrollRect = this.GetComponent<FixedScrollRect>();
    }

    private void Update()
    {
        // Without a FixedScrollRect on the same object, Update does nothing.
        if (null == this.scrollRect)
        {
            return;
        }

        // ドラッグ開始
        if (false == this.dragged && this.scrollRect.isDrag)
        {
            this.startPosition = this.scrollRect.ScrollPosition;
            this.dragged = true;
        }

        // ドラッグ終了
        if (this.dragged && false == this.scrollRect.isDrag)
        {
            // This uses the same threshold the scroll view uses to page onward, so shorter drags
            // that snap back stay silent.
            var delta = Mathf.Abs(this.scrollRect.ScrollPosition - this.startPosition);

            if (FixedScrollRect.NextScrollDelta < delta)
            {
                // 増えたか減ったか
                if (this.scrollRect.ScrollPosition < this.startPosition)
                {
                    SoundController.PlaySE(Nordatro.Sound.SE.SlideIn);
                }
                else
                {
                    SoundController.PlaySE(Nordatro.Sound.SE.SlideOut);
                }
            }

            // フラグをクリア
            this.dragged = false;
        }
    }
}
