/*
 * Saves this button's sort kind and direction as "kind,bool" for GuildWeaponMaker.FirstSortAction
 * to parse. It then sends the WeaponList event and sorts the current rows.
 */
using Global;
using Nordatro;
using UnityEngine;

namespace GuildEngine
{
	public class GuildWeaponSortButton : MonoBehaviour
	{
		[SerializeField]
		private Menu.WeaponSort.SortKind kind;
		
		[SerializeField]
		private bool isAsk;
		
		private void OnClick()
		{
			Nordatro.GameData.GuildWeaponOrder = kind.ToString() + ',' + isAsk.ToString();
			SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.WeaponList);
			SingletonMonoBehaviour<GuildWeaponMaker>.Instance.Sort(kind, isAsk);
		}
	}

}
