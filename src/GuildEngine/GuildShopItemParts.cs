/*
 * Shows a shop item's name and points its drag relay at the list's draggable camera, so dragging
 * on the item scrolls the list.
 */
using Nordatro;
using UnityEngine;

namespace GuildEngine {
	public class GuildShopItemParts : MonoBehaviour {
		[SerializeField] private UILabel itemName;
		[SerializeField] private UILabel itemId;
		[SerializeField] private UIDragCamera dragCamera;

		public void SetupParts (string name) {
			this.itemName.text = name;
		}

		public void SetupCamera (UIDraggableCamera draggableCamera) {
			this.dragCamera.draggableCamera = draggableCamera;
		}
	}
}
