/*
 * Shows one weapon row for choosing the target of the selected item. UpdateItem maps a row index
 * to SortUserWeaponIds, sets up the parts, and marks the row locked by checking it with
 * DisabledCheck against the item in ItemManager.State.UseItemId. A tap on an open row stores the
 * weapon id, and a long press opens the weapon's status. The face image is retried every frame
 * until SetFace reports it is done.
 */
using UnityEngine;

using Model;
using Note.UI;

namespace Item.UI {
	/// <summary>
    /// 武器装備選択.
    /// </summary>
	public class WeaponItem : MonoBehaviour, Nordatro.IReuseItem {
		[SerializeField]
		private WeaponParts parts;
		[SerializeField]
		private UIScrollView scrollView;

		private UserWeapon uWeapon;
		private bool finished;
		private bool locked;

		public void UpdateItem(int count) {

			int id = ItemManager.Data.SortUserWeaponIds[count];
			uWeapon = ItemManager.Data.GetUserWeapon(id);

			ItemManager.Asset.LoadGirlsFace(uWeapon);

			parts.Setup(uWeapon);
			parts.SetScrollView(scrollView);
			parts.EnableClick(true);

			parts.onClick = OnClickAction;
            parts.onLongPress = OnWeaponStatus;

			var userItemId = ItemManager.State.UseItemId;
			var uItem = ItemManager.Data.FindUserItem(userItemId);
			locked = DisabledCheck(uWeapon, uItem);
			parts.EnableMask(locked);

            finished = false;
			// The first try runs without a tween. Update retries with a tween until SetFace
			// returns true.
			UpdateImage(false);
		}

		/// <summary>
		/// Locks the weapon when it is not item_usable, hunting, in the depot or dock, or down. It
		/// also locks when the weapon is already at the cap the item raises: a level-up item on a
		/// level 50 weapon with max_level 50 is locked.
		/// </summary>
		public static bool DisabledCheck(UserWeapon uWeapon, UserItem uItem) {

			bool locked = false;
			locked |= !uWeapon.TryGetWeapon().item_usable;
			locked |= uWeapon.hunting;
			locked |= uWeapon.in_depot;
			locked |= uWeapon.in_dock;
			locked |= uWeapon.IsDown();
			if (uItem.item.IsLevelUp()) {
				locked |= uWeapon.max_level <= uWeapon.level;
			}
			if (uItem.item.IsLimitBreak()) {
				locked |= uWeapon.max_mature <= uWeapon.mature;
			}
			if (uItem.item.IsArtsLevelUp()) {
				locked |= uWeapon.max_weapon_arts_level <= uWeapon.weapon_arts_level;
			}
			return locked;
		}

		private void Update() {
			UpdateImage(true);
		}

		public void UpdateImage(bool tween = true) {
			if (finished || uWeapon == null) {
				return;
			}
			finished = parts.SetFace(
				ItemManager.Asset.GetWeaponM1(uWeapon),
				tween
			);
		}

		public void OnClickAction() {

			if (locked) {

				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen);
				
				// Only the not-usable cause shows a message; other locks only play the sound.
				if (!uWeapon.TryGetWeapon().item_usable) {

					ItemManager.Front.ItemConfirm.Show(
						ItemManager.Data.NotUsableErrorMessage
					);
				}
				
			} else {

				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);

				ItemManager.State.UserWeaponId = uWeapon.id;
			}
		}
        
        public void OnWeaponStatus() {

			Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);

			WeaponStatus.StatusManager.Show(
				uWeapon, null
            );
        }
	}
}
