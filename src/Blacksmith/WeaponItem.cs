/*
 * Runs one cell of the weapon list. Setup binds a user weapon, or null for an empty cell, to the
 * weapon parts view and starts loading that weapon's face image. Update keeps retrying UpdateImage
 * until SetFace reports success. A tap selects the weapon by writing its id to the shared state
 * unless it is locked, and a long press opens the status view.
 */
using Nordatro;
using Nordatro.Sound;
using Nordatro.UI;
using Model;
using Note;
using UnityEngine;
using WeaponStatus;

namespace Blacksmith
{
	public class WeaponItem : MonoBehaviour
	{
		[SerializeField]
		private Note.UI.WeaponParts parts;
		[SerializeField]
		private UIScrollRect scroll;
		private int weaponId;
		private bool finished;
		private bool locked;

		private void Update()
		{
			UpdateImage();
		}

		public void Setup(WorkType type, UserWeapon uWeapon)
		{
			if (uWeapon != null) {
				finished = false;
				locked = uWeapon.IsLocked(type);
				weaponId = uWeapon.weapon_id;
				// 武器に合わせた画像をロードする.
				BlacksmithManager.Asset.LoadGirlsFace(uWeapon);
			}
			else {
				// An empty cell is marked finished with id -1, so it never polls for an image and
				// long press does nothing.
				locked = false;
				finished = true;
				weaponId = -1;
			}

			parts.Setup(uWeapon);
			parts.SetScrollRect(scroll);
			parts.EnableClick(true);
			parts.onClick = OnClickAction;
			parts.onLongPress = OnWeaponStatus;
			parts.EnableMask(locked);

			UpdateImage(false);
		}

		public void UpdateImage(bool tween = true)
		{
			if (finished)
				return;
			// Id 0 is skipped, so no image is fetched for it.
			if (weaponId == 0)
				return;

			var uWeapon = BlacksmithManager.Data.GetUserWeapon(weaponId);
			// The first call from Setup skips the tween; later calls from Update pass the default
			// and tween once the face is ready.
			finished = parts.SetFace(BlacksmithManager.Asset.GetGirlFace(uWeapon), tween);
		}

		public void OnClickAction()
		{
			if (locked) {
				SoundController.PlaySE(SE.KeyOpen);
				return;
			}
			SoundController.PlaySE(SE.TapNext);
			BlacksmithManager.State.WeaponId = weaponId;
		}

		public void OnWeaponStatus()
		{
			if (0 < weaponId) {
				SoundController.PlaySE(SE.TapNext);
				var userWeapon = BlacksmithManager.Data.GetUserWeapon(weaponId);
				StatusManager.Show(userWeapon);
			}
		}
	}
}
