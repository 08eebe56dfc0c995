/*
 * Swaps a sort-option button between its on and off sprites, resizing each image to its new
 * sprite, and holds the TitleSort.Order value that TitleMenu compares to decide which button shows
 * as pressed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.Sort.UI {
	public class SelectTitle : MonoBehaviour {
		[SerializeField]
		private Image buttonImage;
		[SerializeField]
		private Image labelImage;
		[SerializeField, Space(10f)]
		private Sprite onButton;
		[SerializeField]
		private Sprite offButton;
		[SerializeField, Space(10f)]
		private Sprite onLabel;
		[SerializeField]
		private Sprite offLabel;
		[Space(10f)]
		public TitleSort.Order order;
		
		public void SetPress (bool value) {
			buttonImage.sprite = !value ? offButton : onButton;
			buttonImage.SetNativeSize ();
			labelImage.sprite = !value ? offLabel : onLabel;
			labelImage.SetNativeSize ();
		}
	}
}
