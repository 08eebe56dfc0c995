/*
 * Shows the weapon's icons, name and karma value, and handles the back button according to the
 * current state of the StatusManager FSM.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WeaponStatus.UI
{
	/// <summary>
	/// ヘッダーカラー制御.
	/// </summary>
	public class Header : MonoBehaviour
	{

		[SerializeField]
		BoxCollider	headerCollider;

		[SerializeField]
		Image		typeIcon;

		[SerializeField]
		Image		elementIcon;

		[SerializeField]
		Image		rarityIcon;
		
		[SerializeField]
		Text		weaponName;


		[SerializeField]
		Text		karmaValue;

		public void SetActive (bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void ColorChanger (bool value)
		{
			// Only the collider changes here; ActionZoom switches it on for Show and Standby
			// switches it off.
			this.headerCollider.enabled = value;
		}

		public void SetWeapon (Model.Weapon weapon)
		{
			typeIcon.sprite = Nordatro.UI.IconAtlas.WeaponTypeIcon(weapon.weapon_type_id);
			typeIcon.SetNativeSize();

			elementIcon.sprite = Nordatro.UI.IconAtlas.ElementIcon(weapon.element_id);
			elementIcon.SetNativeSize();

			rarityIcon.sprite = Nordatro.UI.IconAtlas.RarityDetailIcon(weapon.rarity_code);
			rarityIcon.SetNativeSize();

			weaponName.text = weapon.name;
		}

		public void SetUserWeapon (Model.UserWeapon userWeapon)
		{
			// The karma text shows the user weapon's mature value. A preview without a user weapon
			// leaves it unchanged.
			karmaValue.text = userWeapon.mature.ToString();
		}

		public void OnBack ()
		{
			var currentState = StatusManager.FSM.currentStateName ;
			// In RidyShow or ZoomShow, back sends the Status event, and in Show it closes the
			// screen. In any other state it does nothing.
			if ("RidyShow" == currentState || "ZoomShow" == currentState) { 
				StatusManager.SendEvent(Task.EventKey.Status);
			}
			if ("Show" == currentState) { 
				StatusManager.Close();
			}
		}

	}
}
