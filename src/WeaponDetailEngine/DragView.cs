/*
 * Hosts a swipeable image strip. MakeScrollView first tears down any previous strip, then clones a
 * fresh ScrollView prefab under this object and copies the template's position and size onto the
 * clone. It points the drag forwarder at the new strip's UIScrollView, fills the strip with
 * textures and sets the panel's clip region to the clone's rectangle. CleanScrollView releases the
 * strip's sprites, destroys it and clears both references so a later build starts fresh. FadeAlpha
 * tweens the widget's alpha and cancels any fade still running, so only one tween drives it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace WeaponDetailEngine
{
    public class DragView : MonoBehaviour
    {
        [SerializeField] private Prefab scrollViewPrefab;
        [SerializeField] private UIWidget widget;
        [SerializeField] private UIDragScrollView dragView;
        [SerializeField] private ScrollView scrollView;
        [SerializeField] private BoxCollider collider;

        /// <summary>
        /// Tween currently fading the widget, or null when idle; it is cleared on completion and on
        /// cancel so FadeAlpha can tell whether one is running.
        /// </summary>
        private LTDescr fadeAlpha;

        public ScrollView ScrollView { get { return scrollView; } }

        #region - Method -

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetCollider(bool value)
        {
            collider.enabled = value;
        }

        public void MakeScrollView(List<Texture2D> textures, bool showStand, bool showDamage)
        {
            // Releasing the old strip first keeps only one clone alive and frees its sprites
            // before new ones are made.
            CleanScrollView();

            GameObject prefab = scrollViewPrefab.CloneAsChildren(transform, CloneMode.FollowParent);
            RectTransform prefabRect = scrollViewPrefab.Transform as RectTransform;
            RectTransform prefabTransform = prefab.transform as RectTransform;

            prefabTransform.localScale = Vector3.one;
            // The clone takes its anchored position and size from the template's RectTransform, so
            // each rebuild lands in the same place.
            prefabTransform.anchoredPosition = prefabRect.anchoredPosition;
            prefabTransform.sizeDelta = prefabRect.sizeDelta;

            scrollView = prefab.GetComponent<ScrollView>();
            // Drags caught on this object are forwarded to the new strip's UIScrollView.
            dragView.scrollView = scrollView.Scroll;

            scrollView.Setup(textures, showStand, showDamage);

            UIPanel panel = prefab.GetComponent<UIPanel>();
            // x and y take the clone's anchored position and z and w its rect size, so a clone at
            // (0, 20) sized 600x400 clips to (0, 20, 600, 400).
            Vector4 clipRegion = panel.baseClipRegion;
            clipRegion.x = prefabTransform.anchoredPosition.x;
            clipRegion.y = prefabTransform.anchoredPosition.y;
            clipRegion.z = prefabTransform.rect.width;
            clipRegion.w = prefabTransform.rect.height;
            panel.baseClipRegion = clipRegion;
        }

        public void CleanScrollView()
        {
            if (scrollView != null)
            {
                scrollView.UnloadDestroy();
                scrollView = null;
                dragView.scrollView = null;
            }
        }

        public void FadeAlpha(float alpha, float time, Action onComplete = null)
        {
            if (fadeAlpha != null)
            {
                fadeAlpha.cancel();
                fadeAlpha = null;
            }

            // A zero or negative time sets the alpha at once and still calls onComplete
            // synchronously.
            if (0f < time)
            {
                fadeAlpha = LeanTween.alpha(widget, alpha, time);
                fadeAlpha.setOnComplete(() => 
                {
                    fadeAlpha = null;

                    if (onComplete != null)
                        onComplete();
                });
            }
            else
            {
                widget.alpha = alpha;

                if (onComplete != null)
                    onComplete();
            }
        }

        #endregion
    }
}
