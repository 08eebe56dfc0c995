/*
 * Sends the RemodelTop scene event when this object receives an OnClick message.
 */
using UnityEngine;
using Nordatro;
using Global;

namespace ReinforceEngine
{
	public class RemodelSortCloseButton : MonoBehaviour
	{
		
		void OnClick()
		{
			SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.RemodelTop);
		}
	}
}
