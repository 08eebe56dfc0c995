using UnityEngine;
using Nordatro;
using WeaponDetailEngine;

namespace CollectionEngine
{
	/// <summary>
	/// Opens the weapon status screen for the owned weapon stored in uniqueId, as the book's
	/// list parts do.
	/// </summary>
	public class CollectionWeaponParent : FormationEngine.OpenWeaponDetail
	{
		void OnClick()
		{
			WeaponStatus.StatusManager.Show(DeckManager.userWeapons[uniqueId].userWeapon, null);
		}
	}
}
