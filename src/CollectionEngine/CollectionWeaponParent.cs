/*
 * On click, opens the simplified detail of the owned weapon whose id is uniqueId. Unowned entries
 * have their collider turned off, so their parents cannot receive the click.
 */
using UnityEngine;
using SharedData;
using Nordatro;
using WeaponDetailEngine;

namespace CollectionEngine
{
	public class CollectionWeaponParent : FormationEngine.OpenWeaponDetail
	{
		void OnClick()
		{
			WeaponDetail.ShowSimplified(DeckManager.userWeapons[uniqueId].userWeapon, null);
		}
	}
}
