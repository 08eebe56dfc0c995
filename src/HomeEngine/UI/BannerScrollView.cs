/*
 * Builds an NGUI wrap-around banner carousel and advances it automatically. Init fits the
 * RectTransform and the panel clip to the parent. MakeBanner clones one SlideBanner per model,
 * lays them out with the grid, wrap content and center-on-child, and hooks the center callback.
 * OnCenterCallback records the centred index, and Update reads that index to move to the next
 * banner after 5 idle seconds, with waitDelta shared between the two.
 */
using UnityEngine;
using System.Collections.Generic;
using Nordatro;
using System.Linq;

namespace HomeEngine.UI
{
    public class BannerScrollView : MonoBehaviour
    {
        [SerializeField]
        Prefab bannerPrefab = null;
        [SerializeField]
        UIScrollView scrollView = null;
        [SerializeField]
        UIPanel panel = null;
        [SerializeField]
        UIGrid grid = null;
        [SerializeField]
        UIWrapContent wrapContent = null;
        [SerializeField]
        UICenterOnChild centerOnChild = null;
        int bannerIndex;
        float waitDelta;
        List<SlideBanner> slideBanners = new List<SlideBanner>();
        bool autoScroll;

        public void Init()
        {
            var trans = transform as RectTransform;
            trans.localScale = Vector3.one;
            // Zero anchored position and zero sizeDelta make the rect match its anchor area, so
            // the clip region below takes that area's size.
            trans.anchoredPosition = Vector2.zero;
            trans.sizeDelta = Vector3.zero;
            // The clip region holds the centre offset in x,y and the size in z,w; for example, a
            // 640×200 rect gives (0, 0, 640, 200).
            var clipRegion = Vector4.zero;
            clipRegion.z = trans.rect.width;
            clipRegion.w = trans.rect.height;
            panel.baseClipRegion = clipRegion;
        }

        void OnCenterCallback(GameObject centeredObject)
        {
            var banner = centeredObject.GetComponent<SlideBanner>();
            for (int i = 0; i < slideBanners.Count; i++)
            {
                // Only the matching banner gets Attention(true); all the others are switched off.
                if (slideBanners[i] == banner)
                {
                    bannerIndex = i;
                    slideBanners[i].Attention(true);
                }
                else
                {
                    slideBanners[i].Attention(false);
                }
            }
            // Resetting here means both a manual swipe and an auto advance restart the 5 s wait.
            waitDelta = 0;
        }

        public void MakeBanner(Model.Banner[] banners)
        {
            slideBanners.Clear();
            var parent = grid.transform;
            foreach (var banner in banners)
            {
                var obj = bannerPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
                obj.transform.localScale = Vector3.one;
                var slideBanner = obj.GetComponent<SlideBanner>();
                slideBanner.Setup(banner);
                slideBanners.Add(slideBanner);
                var dragView = obj.GetComponent<UIDragScrollView>();
                dragView.scrollView = scrollView;
            }
            grid.enabled = true;
            grid.Reposition();
            wrapContent.enabled = true;
            centerOnChild.enabled = true;
            // Assignment replaces any earlier delegate, so repeated MakeBanner calls do not stack
            // callbacks.
            centerOnChild.onCenter = OnCenterCallback;
            centerOnChild.Recenter();
            // With one banner or none, nothing scrolls automatically, which also keeps
            // Mathf.Repeat away from a count of zero.
            autoScroll = 1 < banners.Length;
        }

        void Update()
        {
            if (autoScroll)
            {
                if (scrollView.isDragging)
                {
                    // Dragging holds the timer at zero, so the countdown starts only after
                    // release.
                    waitDelta = 0f;
                }
                else
                {
                    waitDelta += Time.deltaTime;
                }
                if (5f < waitDelta)
                {
                    // Mathf.Repeat wraps around to the first banner; for example, with 3 banners
                    // at index 2, next is Repeat(3, 3) = 0.
                    var next = (int)Mathf.Repeat(bannerIndex + 1, slideBanners.Count);
                    centerOnChild.CenterOn(slideBanners[next].transform);
                    waitDelta = 0f;
                }
            }
        }
    }
}
