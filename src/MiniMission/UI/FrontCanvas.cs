/*
 * Foreground canvas that holds the reward popup; SetActive switches its UI camera together with
 * the canvas object.
 */
using UnityEngine;

namespace MiniMission.UI
{
	public class FrontCanvas : MonoBehaviour
	{
		[SerializeField] private GameObject uiCamera = null;
		[SerializeField] private RewardPopup rewardPopup = null;

		public RewardPopup RewardPopup { get { return rewardPopup; } }

		public void SetActive(bool value)
		{
			uiCamera.SetActive(value);
			gameObject.SetActive(value);
		}
	}
}
