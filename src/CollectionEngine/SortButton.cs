/*
 * Sends Sort, which opens the sort window.
 */
using UnityEngine;
using Nordatro;

namespace CollectionEngine
{
	public class SortButton : MonoBehaviour
	{
		void OnClick()
		{
			SingletonMonoBehaviour<CollectionSceneManager>.Instance.SendEvent<CollectionSceneManager.SceneSendKey>(CollectionSceneManager.SceneSendKey.Sort);
		}
	}
}
