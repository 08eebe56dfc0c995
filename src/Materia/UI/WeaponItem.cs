/*
 * One row of the recycled weapon scroll. UpdateItem binds the row to the weapon at
 * SortWeaponIds[count], starts loading its face and resets finished. WeaponList.Update then calls
 * UpdateImage every frame until SetFace reports success, after which the row stops trying. A click
 * stores the weapon id in MateriaManager.State.WeaponId.
 */
using UnityEngine;
using Nordatro;
using Model;
using Note.UI;

namespace Materia.UI {
	public class WeaponItem : MonoBehaviour, IReuseItem {
		[SerializeField] WeaponParts parts;
		int weaponId;
		bool finished;

		public void UpdateItem(int count) {
			weaponId = MateriaManager.Data.SortWeaponIds[count];
			UserWeapon uWeapon = MateriaManager.Data.GetUserWeapon(weaponId);

			MateriaManager.Asset.LoadGirlsFace(uWeapon);
			parts.Setup(uWeapon);

			// Reset so the newly bound weapon's face is applied; the first attempt runs without a
			// tween.
			finished = false;
			UpdateImage(false);
		}
		public void SetScrollView(UIScrollView scrollView) {
			parts.SetScrollView(scrollView);
			parts.EnableClick(true);
			parts.onClick = OnClickAction;
		}
		public void UpdateImage(bool tween = true) {
			// A weaponId of 0 means the row has not been bound yet.
			if (finished || weaponId == 0) {
				return;
			}
			UserWeapon uWeapon = MateriaManager.Data.GetUserWeapon(weaponId);
			finished = parts.SetFace(MateriaManager.Asset.GetWeaponM1(uWeapon), tween);
		}
		public void OnClickAction() {
			// A click is accepted only while no weapon is selected; MateriaSlot's close handler
			// resets WeaponId to 0.
			if (MateriaManager.State.WeaponId == 0) {
				SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
				MateriaManager.State.WeaponId = weaponId;
			}
		}
	}
}
