/*
 * Sorts the weapon grid by its serialized kind and direction, then saves them in
 * GameData.ItemListOrder as "kind,True" or "kind,False". FirstSortAction reads that string back
 * with bool.Parse.
 */
using UnityEngine;
using Menu;
using Nordatro;

namespace ItemListEngine
{
	public class SortButton : MonoBehaviour
	{
		[SerializeField]
		WeaponSort.SortKind kind;
		[SerializeField]
		bool isAsk;
		
		void OnClick()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.Sort(kind, isAsk);
			Nordatro.GameData.ItemListOrder = kind.ToString()+","+isAsk.ToString();
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.WeaponList);
		}
	}
}
