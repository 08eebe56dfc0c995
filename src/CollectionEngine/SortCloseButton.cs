/*
 * Sends Top, whose state stopping closes the sort window.
 */
using UnityEngine;
using Nordatro;

namespace CollectionEngine
{
	public class SortCloseButton : MonoBehaviour
	{
		void OnClick()
		{
			SingletonMonoBehaviour<CollectionSceneManager>.Instance.SendEvent<CollectionSceneManager.SceneSendKey>(CollectionSceneManager.SceneSendKey.Top);
		}
	}
}
