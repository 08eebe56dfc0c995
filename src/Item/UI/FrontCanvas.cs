/*
 * Front canvas that holds the sort, consume, generate and confirm dialogs and exposes them
 * read-only for the tasks. SetActive switches the separate UI camera together with the canvas
 * object so the two stay in step.
 */
using UnityEngine;
using UI = Global.UI;

namespace Item.UI {
	public class FrontCanvas : MonoBehaviour {
		[SerializeField] GameObject uiCamera;
		[SerializeField] ItemSort itemSort;
		[SerializeField] WeaponSort weaponSort;
		[SerializeField] ItemConsume itemConsume;
		[SerializeField] ItemGenerate itemGenerate;
		[SerializeField] ItemConfirm itemConfirm;
		
		public ItemSort ItemSort {
			get {
				return itemSort;
			}
		}
		
		public WeaponSort WeaponSort {
			get {
				return weaponSort;
			}
		}
		
		public ItemConsume ItemConsume {
			get {
				return itemConsume;
			}
		}
		
		public ItemGenerate ItemGenerate {
			get {
				return itemGenerate;
			}
		}
		
		public ItemConfirm ItemConfirm {
			get {
				return itemConfirm;
			}
		}

		public void SetActive(bool value) {
			uiCamera.SetActive(value);
			gameObject.SetActive(value);
		}
	}
}
