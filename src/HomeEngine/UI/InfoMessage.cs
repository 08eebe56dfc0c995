/*
 * A text-only notice row: Setup copies the text and new flag, and LinkTo forwards any non-empty
 * link.
 */
namespace HomeEngine.UI {
	using UnityEngine;
	using UnityEngine.UI;

	public class InfoMessage : MonoBehaviour, InfoInterface {
		[SerializeField] private Text message = null;
		[SerializeField] private GameObject newIcon = null;
		private Model.Information info = null;

		public void Setup(Model.Information data) {
			info = data;
			message.text = info.text;
			newIcon.SetActive(data.is_new);
		}

		public void LinkTo() {
			if (!string.IsNullOrEmpty(info.link_to)) {
				StilBanner.LinkEvent(info.link_to);
			}
		}
	}
}
