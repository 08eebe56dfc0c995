/*
 * Holds the item screen's menu, item list and weapon list for other code to reach. It shows or
 * hides the canvas together with its UI camera.
 */
using UnityEngine;

namespace Item.UI {
    /// <summary>
    /// 道具UI.
    /// </summary>
    public class UICanvas : MonoBehaviour {

        [SerializeField]
        private GameObject uiCamera;

        [SerializeField]
		private UIMenu uiMenu;

        [SerializeField]
        private ItemList itemList;

		[SerializeField]
		private WeaponList weaponList;

		public UIMenu Menu {
			get {
				return uiMenu;
			}
		}

        public ItemList ItemList {
            get {
                return itemList;
            }
        }

		public WeaponList WeaponList {
			get {
				return weaponList;
			}
		}

        public void SetActive(bool value) {

            // The camera is toggled together with the canvas so both change state at once.
            uiCamera.SetActive(value);
            gameObject.SetActive(value);
        }
	}
}
