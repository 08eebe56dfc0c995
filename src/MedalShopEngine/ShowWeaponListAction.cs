/*
 * Click handler that switches the medal shop to the weapon list view.
 */
namespace MedalShopEngine
{
	using Nordatro;
	using UnityEngine;

	public class ShowWeaponListAction : MonoBehaviour
	{
		private void OnClick()
		{
			SingletonMonoBehaviour<MedalShopScene>.Instance.SwitchView("WeaponList");
		}
	}
}
