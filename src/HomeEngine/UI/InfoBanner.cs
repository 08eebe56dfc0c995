/*
 * A notice row with an image banner fetched from the home asset cache, showing a load icon until
 * the texture exists. Setup resets the row to a 440 by 88 placeholder and starts a hand-stepped
 * iterator. Update then advances it once per frame until the image arrives.
 */
namespace HomeEngine.UI {
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;

	public class InfoBanner : MonoBehaviour, InfoInterface {
		[SerializeField] private RawImage image = null;
		[SerializeField] private LayoutElement layout = null;
		[SerializeField] private GameObject loadIcon = null;
		[SerializeField] private GameObject newIcon = null;

		private Model.Information info = null;
		private IEnumerator setBanner = null;

		public void Setup(Model.Information data) {
			info = data;
			image.enabled = false;
			image.texture = null;
			layout.preferredWidth = 440f;
			layout.preferredHeight = 88f;
			setBanner = SetBanner();
			// The first step runs at once, so an image that is already available shows in the same
			// frame.
			setBanner.MoveNext();
			newIcon.SetActive(data.is_new);
		}

		private void Update() {
			if (setBanner != null && !setBanner.MoveNext()) {
				setBanner = null;
			}
		}

		private IEnumerator SetBanner() {
			if (image.texture != null || string.IsNullOrEmpty(info.image_url)) {
				yield break;
			}
			loadIcon.SetActive(true);
			while (!image.enabled) {
				image.texture = HomeScene.State.Asset.GetBannerImage(info.image_url).Image;
				if (image.texture != null) {
					image.enabled = true;
					loadIcon.SetActive(false);
					// 高さが変わっていたらスクロールの再設定
					if (layout.preferredHeight != image.texture.height) {
						HomeScene.Bonus.Information.RefreshList();
					}
					layout.preferredWidth = image.texture.width;
					layout.preferredHeight = image.texture.height;
				} else {
					yield return null;
				}
			}
		}

		public void LinkTo() {
			if (!string.IsNullOrEmpty(info.link_to)) {
				StilBanner.LinkEvent(info.link_to);
			}
		}
	}
}
