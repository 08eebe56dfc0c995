/*
 * Toggles the repair list between two sort orders, LpRate and RepairHpRate, both ascending. It
 * saves the choice to GameData.RepairOrder in "Kind,True" form, which SetupSort and RepairMaker
 * read back. The button sprite tracks the current order each frame in WeaponSelect.
 */
using UnityEngine;
using Menu;
using Nordatro;
using MenuModel;

namespace RepairEngine
{
    public class RepairSortButton : MonoBehaviour
    {
		const string hpSortLabel = "btn_change_list_hp_down";
		const string lpSortLabel = "btn_change_list_lp_down";
		[SerializeField] UISprite spriteButton;
		bool isHpSort = true;

		void Update()
		{
			if (RepairSceneManager.Instance.CurrentStateName == "WeaponSelect")
			{
				// isHpSort means the list is in HP order now.
				if (isHpSort)
				{
					spriteButton.spriteName = hpSortLabel;
				}
				else 
				{
					spriteButton.spriteName = lpSortLabel;
				}
			}
		}

		public void SetupSort ()
		{
			string sortString = GameData.RepairOrder;
			if (!string.IsNullOrEmpty (sortString))
			{
				sortString = sortString.Replace ("Repair", string.Empty);
				WeaponSort.SortKind sortKind = EnumCommon.Parse<WeaponSort.SortKind> (sortString.Split (',') [0]);
				// Stored "RepairHpRate" becomes HpRate after the strip, so it counts as HP order.
				if (sortKind == WeaponSort.SortKind.HpRate)
				{
					isHpSort = true;
				}
				else
				{
					isHpSort = false;
				}
			}
		}

		void OnClick ()
		{
			if (isHpSort)
			{
				WeaponSort.SortKind kind = WeaponSort.SortKind.LpRate;
				bool isAsk = true;
				RepairMaker.Instance.Sort (kind, isAsk);
				isHpSort = false;
				// Saved form is "LpRate,True", read back by RepairMaker.UpdateSortedWeaponList.
				GameData.RepairOrder = kind.ToString () + "," + isAsk.ToString ();
			}
			else
			{
				WeaponSort.SortKind kind = WeaponSort.SortKind.RepairHpRate;
				bool isAsk = true;
				RepairMaker.Instance.Sort (kind, isAsk);
				isHpSort = true;
				GameData.RepairOrder = kind.ToString () + "," + isAsk.ToString ();
			}
		}
    }
}
