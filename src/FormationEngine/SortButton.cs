/*
 * On click, sorts the weapon list by the serialized kind and direction, saves them to
 * GameData.FormationOrder, then sends WeaponList.
 */
using Menu;
using UnityEngine;
using Nordatro;

namespace FormationEngine
{
	public class SortButton : MonoBehaviour 
	{
		[SerializeField]private WeaponSort.SortKind kind;
		[SerializeField]private bool isAsk;

		void OnClick()
		{
			SingletonMonoBehaviour<WeaponMaker>.Instance.Sort(kind,isAsk);
			// Saved as "kind,isAsk"; WeaponMaker.FirstSortAction splits this string on the comma
			// to restore the sort.
			Nordatro.GameData.FormationOrder = kind+ "," + isAsk;
			SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.WeaponList);
		}
	}
}
