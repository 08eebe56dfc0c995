/*
 * On click, sends WeaponList to the formation scene manager without sorting.
 */
using UnityEngine;
using Nordatro;

namespace FormationEngine
{
	public class SortCloseButton : MonoBehaviour 
	{
		void OnClick()
		{
			SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.WeaponList);
		}
	}
}
