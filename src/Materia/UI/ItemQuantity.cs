/*
 * Shows an item icon with the owned count. The icon, the multiply sign and the count turn gray
 * when the owned amount is below the required quantity; for example, needing 5 and owning 3 grays
 * them out.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Materia.UI
{
	public class ItemQuantity: MonoBehaviour
	{
		[SerializeField] private Image itemIcon;
		[SerializeField] private Image multiply;
		[SerializeField] private Text itemCount;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Setup(int id, int quantity, int possess)
		{
			itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(id);
			itemIcon.SetNativeSize();
			itemCount.text = possess.ToString();
			if (possess < quantity) {
				itemIcon.color = multiply.color = itemCount.color = Color.gray;
			}
			else {
				itemIcon.color = multiply.color = itemCount.color = Color.white;
			}
		}
	}
}
