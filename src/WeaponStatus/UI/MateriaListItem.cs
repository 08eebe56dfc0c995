/*
 * Fills one list row for the materia at a given position in the shared sorted id list. It shows
 * that materia's icon and, when it is equipped, the icon for the weapon holding it. Update retries
 * each icon until it is set, with 0 meaning nothing is pending. Materia on a hunting weapon get a
 * locked handler and a shadow. Otherwise taps and long presses store the chosen id in the shared
 * state unless one is already stored.
 */
using UnityEngine;
using Model;
using Materia;
using UnityEngine.UI;
using Materia.UI;
using Nordatro;

namespace WeaponStatus.UI {
	public class MateriaListItem : MonoBehaviour,IReuseItem {
		[SerializeField]
		private UIScrollView scrollView;
		[SerializeField]
		private MateriaListParts parts;

		private int iconId;
		private int weaponId;

		#region IReuseItem interface

		public void UpdateItem(int count)
		{
			int[] equipable = StatusManager.Data.SortMateriaIds;
			var uMaterial = StatusManager.Data.GetUserMaterial (equipable[count]);
			var uWeapon = StatusManager.Data.GetEquipUserWeapon (uMaterial.id);
			parts.Setup(uMaterial,true,false,false);
			parts.SetScrollView (scrollView);
			parts.EnableClick (true);
			parts.Select (false);
			parts.onLongPress = LongAction;
			bool hunting = uWeapon != null && uWeapon.hunting;
			if (hunting)
			{
				parts.onClick = LockedAction;
			}else
			{
				parts.onClick = ClickAction;
			}
			parts.EnableShadow(hunting);
			// Reset so that a reused row now holding an unequipped materia stops polling for the
			// previous weapon's icon.
			weaponId = 0;
			iconId = uMaterial.material_id;
			StatusManager.Asset.LoadMateriaIconEnqueue (iconId);
			parts.SetIcon(StatusManager.Asset.GetMateriaIcon (iconId));
			var weapon = StatusManager.Data.GetEquipUserWeapon (uMaterial.id);
			if (weapon != null)
			{
				weaponId = weapon.weapon_id;
				StatusManager.Asset.LoadGirlIconEnqueue(weaponId);
				parts.SetGirl (StatusManager.Asset.GetGirlIcon (weaponId));
			}

		}



		#endregion IReuseItem interface

		private void Update()
		{
			if (0 < iconId) {
				if (parts.SetIcon(StatusManager.Asset.GetMateriaIcon (iconId),true))
				{
					iconId = 0;
				}
			}
			if (0 < weaponId) {
				if (parts.SetGirl(StatusManager.Asset.GetGirlIcon (weaponId),true))
				{
					weaponId = 0;
				}
			}
		}
		private void ClickAction(int id)
		{
			var uMaterial = StatusManager.Data.GetUserMaterial (id);
			if (uMaterial != null) {
				// While UserMaterialId is nonzero, further taps play no sound and change nothing.
				if (StatusManager.State.UserMaterialId == 0) {
					SoundController.PlaySE (Nordatro.Sound.SE.TapNext);
					StatusManager.State.UserMaterialId = uMaterial.id;
				}
			}
		}

		private void LockedAction(int id)
		{
			SoundController.PlaySE (Nordatro.Sound.SE.KeyOpen);
		}

		private void LongAction(int id)
		{
			var uMaterial = StatusManager.Data.GetUserMaterial (id);
			if (uMaterial != null)
			{
				// Same guard as a tap, but on LockUserMaterialId, so the first long press wins.
				if (StatusManager.State.LockUserMaterialId == 0) {
					SoundController.PlaySE (Nordatro.Sound.SE.TapNext);
					StatusManager.State.LockUserMaterialId = uMaterial.id;
				}
			}
		}
	}
}
