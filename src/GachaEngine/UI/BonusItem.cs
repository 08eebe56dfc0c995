/*
 * Shows one gacha bonus as a row: the item icon looked up by item id at native size, the quantity
 * and the item name.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace GachaEngine.UI
{
	public class BonusItem : MonoBehaviour
	{
		[SerializeField]
		Image itemIcon;
		[SerializeField]
		Text countLabel;
		[SerializeField]
		Text itemName;

		public void SetItem(Model.GachaBonus bonus)
		{
			itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(bonus.item_id);
			itemIcon.SetNativeSize();
			countLabel.text = bonus.quantity.ToString();
			itemName.text = bonus.item_name;
		}
	}
}
