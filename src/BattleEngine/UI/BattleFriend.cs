/*
 * Shows a friend player's face icon with pause and retreat markers. Setup sets both markers from
 * the player's data and loads the circle portrait for the main partner's job. Retreat and Pause
 * change the markers later.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class BattleFriend : MonoBehaviour
	{
		[SerializeField] RawImage faceImage;
		[SerializeField] GameObject pauseIcon;
		[SerializeField] GameObject getaway;
		
		public void SetActive(bool value) { gameObject.SetActive(value); }
		
		public void Setup(FriendPlayer player)
		{
			pauseIcon.SetActive(player.Data.IsPause);
			getaway.SetActive(player.Data.IsRetreat);
			faceImage.texture = BattleManager.Asset.PartnerCircle(player.Data.MainPartner.JobId);
			// Resizes the image to the loaded texture's pixel size.
			faceImage.SetNativeSize();
		}

		// 逃げたので隠します
		public void Retreat()
		{
			pauseIcon.SetActive(false);
			getaway.SetActive(true);
		}

		public void Pause(bool value)
		{
			pauseIcon.SetActive(value);
		}
	}
}
