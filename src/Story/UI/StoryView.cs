/*
 * The scrollable story page area. InitPanel stretches the scroll rect over its parent and fits the
 * clipping panel to it. Show and Hide fade the whole view through a canvas group, and the scroll
 * methods save and restore the scroll bar value on the current page data.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Story.UI
{
    public class StoryView : MonoBehaviour
    {
        [SerializeField] private RectTransform scrollRect;
        [SerializeField] private UIPanel scrollPanel;
        [SerializeField] private UIScrollView scrollView;
        [SerializeField] private UIScrollBar scrollBar;
        [SerializeField] private global::Story.UI.PageLayout pageLayout;
        [SerializeField] private CanvasGroup canvasGroup;

        public global::Story.UI.PageLayout Layout => this.pageLayout;

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void InitPanel()
        {
            this.scrollRect.anchorMin = Vector2.zero;
            this.scrollRect.anchorMax = Vector2.one;
            this.scrollRect.localScale = Vector3.one;
            this.scrollRect.sizeDelta = Vector2.zero;
            this.scrollRect.anchoredPosition = Vector2.zero;

            // The clip region holds an offset in x and y and a size in z and w. A 720 by 1280 rect
            // gives (0, 0, 720, 1280), matching the rect just stretched to the parent.
            var area = Vector4.zero;
            area.z = this.scrollRect.rect.width;
            area.w = this.scrollRect.rect.height;
            this.scrollPanel.baseClipRegion = area;
            this.scrollPanel.clipOffset = Vector2.zero;
        }

        public void Show(float time, Action onComplete = null)
        {
            AlphaTween(1f, time, onComplete);
        }

        public void Hide(float time, Action onComplete = null)
        {
            AlphaTween(0f, time, onComplete);
        }

        private void AlphaTween(float value, float time, Action onComplete)
        {
            // A time of zero or less sets alpha at once and calls onComplete before returning.
            // Otherwise the callback runs when the fade ends.
            if (0f < time)
            {
                var tween = this.canvasGroup.DOFade(value, time);
                if (onComplete != null)
                {
                    tween.OnComplete(() =>
                    {
                        onComplete();
                    });
                }
            }
            else
            {
                this.canvasGroup.alpha = value;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        //--- Function ---

        public void SeveCurrentScroll()
        {
            // Stores the scroll bar value, which SetScrollPosition can later write back.
            StoryManager.Data.CurrentPage.scroll = this.scrollBar.value;
        }

        public void SetScrollPosition(float value)
        {
            this.scrollBar.value = value;
            // Moves the content to match the new bar value, because setting the bar alone does not
            // reposition it here.
            this.scrollView.UpdatePosition();
        }

        public void ResetPosition()
        {
            this.scrollView.ResetPosition();
        }

    }

}
