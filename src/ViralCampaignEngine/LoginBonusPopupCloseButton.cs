/*
 * Closes the login bonus popup on tap, plays the back sound and sends the state machine to login
 * bonus data loading.
 */
using UnityEngine;
using Data = Nordatro.Data;
using Nordatro;
using Sound = Nordatro.Sound;

namespace ViralCampaignEngine{
	public class LoginBonusPopupCloseButton : MonoBehaviour {
		
		[SerializeField]private GameObject popupObject;
		[SerializeField]private Transform bonusParent;
		private void OnClick()
		{
			popupObject.SetActive(false);
			SoundController.PlaySE(Sound.SE.TapBack);
			SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.LoginBonusDataload);
		}
		
		/// <summary>
		/// Destroys each child under bonusParent. The one-argument call resolves to Unity's
		/// Object.Destroy, not to this method.
		/// </summary>
		private void Destroy()
		{
			foreach (Transform child in bonusParent) {
				Destroy(child.gameObject);
			}
		}
	}
}
