/*
 * Shows an item icon with the owned count. The icon, multiply sign and count turn gray when
 * possess is below quantity: 2 owned of 3 grays them, and 3 of 3 leaves them white.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Item.UI {
	/// <summary>
	/// アイテム個数表示.
	/// </summary>
	public class ItemQuantity : MonoBehaviour {

        [SerializeField]
        private Image itemIcon;
        [SerializeField]
        private Image multiply;
        [SerializeField]
        private Text itemCount;

		/// <summary>
		/// Sets the active.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void SetActive(bool value) {

			gameObject.SetActive(value);
		}

		public void Setup(int id, int quantity, int possess) {

			itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(id);

			itemIcon.SetNativeSize();

			itemCount.text = possess.ToString();

			if (possess < quantity) {
				// The chained assignment gives all three graphics the same color.
				multiply.color =
				itemCount.color =
				itemIcon.color = Color.gray;

            } else {
				multiply.color =
				itemCount.color =
				itemIcon.color = Color.white;
			}
        }
	}
}
