/*
 * Hosts the banner carousel. MakeSlide clones a scroll-view prefab under this object, points the
 * drag forwarder at it and fills it with banners. FadeIn tweens the widget alpha up from 0. Clear
 * destroys the clone and unhooks the drag forwarder.
 */
using UnityEngine;
using Nordatro;

namespace HomeEngine.UI {
	public class BannerDragView : MonoBehaviour
	{
		[SerializeField]
		Prefab scrollViewPrefab = null;
		[SerializeField]
		UIWidget widget = null;
		[SerializeField]
		UIDragScrollView dragView = null;
		[SerializeField]
		BannerScrollView scrollView = null;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void MakeSlide(Model.Banner[] banners)
		{
			var obj = scrollViewPrefab.CloneAsChildren(transform, CloneMode.FollowParent);
			obj.transform.localScale = Vector3.one;
			// The drag forwarder must reference the new clone's UIScrollView, or drags on this
			// area would not scroll it.
			dragView.scrollView = obj.GetComponent<UIScrollView>();
			scrollView = obj.GetComponent<BannerScrollView>();
			scrollView.Init();
			scrollView.MakeBanner(banners);
		}

		public void FadeIn(float time)
		{
			widget.alpha = 0f;
			LeanTween.alpha(widget, 1f, time);
		}

		public void Clear()
		{
			if (scrollView != null)
			{
				Destroy(scrollView.gameObject);
				scrollView = null;
				// Also unhooked here, so the forwarder holds no reference to the destroyed view.
				dragView.scrollView = null;
			}
		}
	}
}
