/*
 * Sends the RemodelEffectWait scene event when this object receives an OnClick message.
 */
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
	public class RemodelStartButton : MonoBehaviour
	{
		
		void OnClick()
		{
			SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.RemodelEffectWait);
		}
	}
}
