/*
 * Returns the reinforce scene to Top whenever the button is clicked, whatever the current status.
 */
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
	public class WeaponChangeButton : MonoBehaviour
	{
		public void OnClickButton()
		{	
			SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent( ReinforceSceneManager.SceneSendKey.Top );
		}
	}
}
