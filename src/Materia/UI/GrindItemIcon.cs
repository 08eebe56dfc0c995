/*
 * Displays one item's icon at native size with its quantity prefixed by x; for example, quantity 3
 * shows x3.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Materia.UI
{
	public class GrindItemIcon: MonoBehaviour
	{
		[SerializeField] private Image itemIcon;
		[SerializeField] private Text itemCount;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Setup(int itemId, int quantity)
		{
			itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(itemId);
			itemIcon.SetNativeSize();
			itemCount.text = "x" + quantity;
		}
	}
}
