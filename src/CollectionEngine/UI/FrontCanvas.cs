/*
 * Exposes the weapon and job sort menus and shows or hides the canvas together with its separate
 * UI camera object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CollectionEngine.UI
{
	public class FrontCanvas : MonoBehaviour
	{
		public WeaponMenu WeaponMenu { get { return weaponMenu; } }
		public JobMenu JobMenu { get { return jobMenu; } }
		[SerializeField]
		private GameObject uiCamera;
		[SerializeField]
		private WeaponMenu weaponMenu;
		[SerializeField]
		private JobMenu jobMenu;

		public void SetActive(bool value)
		{
			uiCamera.SetActive(value);
			gameObject.SetActive(value);
		}
	}
}
