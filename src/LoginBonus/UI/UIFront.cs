/*
 * Front layer with its own camera, a touch receiver toggle and the reward popup. EffectSkip raises
 * the flag that ActionEffect polls to skip or advance its phases.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LoginBonus.UI
{
	public class UIFront : MonoBehaviour
	{
		[SerializeField] GameObject uiCamera, touchReceiver;
		[SerializeField] RewardPopup rewardPopup;
		public RewardPopup RewardPopup	{get{return rewardPopup;}}

		//------------------------

		public void SetActive(bool value)
		{
			uiCamera.SetActive(value);
			gameObject.SetActive(value);
		}

		//------------------------

		public void TouchEnable(bool value)
		{
			touchReceiver.SetActive(value);
		}
		
		//------------------------

		public void EffectSkip()
		{
			LoginBonusManager.State.EffectSkip = true;
		}
	}
}
