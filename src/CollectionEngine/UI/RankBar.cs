/*
 * Shows the rarity header row in the weapon scroll, picking the icon at rarity minus one (rarity 3
 * uses icons[2]). The image is hidden when no sprite results.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CollectionEngine.UI
{
	public class RankBar : MonoBehaviour, IWeaponScrollItem
	{
		[SerializeField]
		private Image rankIcon;
		[SerializeField]
		private Sprite[] icons;

		public void Setup(UnitData data)
		{
			rankIcon.sprite = icons.TryFindIndex(data.Rarity - 1);
			if (rankIcon.sprite != null)
			{
				rankIcon.enabled = true;
				rankIcon.SetNativeSize();
			}
			else rankIcon.enabled = false;
		}
	}
}
