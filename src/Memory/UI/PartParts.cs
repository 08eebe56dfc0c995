/*
 * One reusable row in the part list. UpdateItem maps a row index to the sorted part, whose banner
 * from the asset holder is shown at native size. Selecting writes the part id only if no part is
 * already chosen.
 */
namespace Memory.UI {
	using Nordatro;
	using Model;
	using UnityEngine;
	using UnityEngine.UI;

	public class PartParts : MonoBehaviour, IReuseItem {
		[SerializeField]
		private RawImage banner;

		private int partId;

		public void UpdateItem(int count) {
			Setup(MemoryManager.Data.SortParts[count]);
		}

		public void Setup(UserPart userPart) {
			partId = userPart.part_id;
			banner.texture = MemoryManager.Asset.GetBanner(partId);
			banner.SetNativeSize();
		}

		public void PartSelect() {
			if (MemoryManager.State.PartId == 0) {
				MemoryManager.State.PartId = partId;
			}
		}
	}
}
