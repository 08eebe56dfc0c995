/*
 * Sends the Home scene event on click, through TryAction on the SupplySceneManager singleton;
 * every state falls into the default case.
 */
using UnityEngine;
using Nordatro;

namespace SupplyEngine
{
	public class SupplyBackButton : MonoBehaviour
    {
        void OnClick()
		{
			SingletonMonoBehaviour<SupplySceneManager>.TryAction(delegate(SupplySceneManager manager)
			{
                switch(SupplySceneManager.Instance.GetCurrentState())
				{
                    default:
                        SceneManager.Instance.SendEvent(SceneSendKey.Home);
                        break;
				}
			});
		}
    }
}
