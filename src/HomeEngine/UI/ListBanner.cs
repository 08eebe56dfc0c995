/*
 * A reuse-scroll row that sets up its slide banner from the banner at the index it is given.
 */
namespace HomeEngine.UI {
	using UnityEngine;

	public class ListBanner : MonoBehaviour, Nordatro.IReuseItem {
		[SerializeField] private SlideBanner banner = null;

		public void UpdateItem(int count) {
			banner.Setup(HomeScene.State.Data.Banners[count]);
		}

		public void SetScrollView(UIScrollView scrollView) {
			banner.SetScrollView(scrollView);
		}
	}
}
