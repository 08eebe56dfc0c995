/*
 * Reward popup. Show fills in the reward icon, the mission name and a quantity message, and it
 * stores a close callback. Close sets the animator's IsClose flag. Update then watches the base
 * layer until the Hide state has played through once, and at that point it deactivates the popup
 * and fires the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace MiniMission.UI
{
	public class RewardPopup : MonoBehaviour
	{
		[SerializeField] private Animator animator = null;
		[SerializeField] private Image effectBase = null;
		[SerializeField] private Image rewardIcon = null;
		[SerializeField] private Text missionName = null;
		[SerializeField] private Text messageText = null;

		private Action onClose;
		private AnimatorStateInfo info;

		void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1f <= info.normalizedTime)
			{
				SetActive(false);

				if (onClose != null)
				{
					// The callback is cleared before it is invoked, so it fires at most once per
					// Show.
					var temp = onClose;
					onClose = null;
					temp();
				}
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Show(Model.UserMiniMission data, Action onClose)
		{
			SetActive(true);

			this.onClose = onClose;

			var asset = MiniMissionManager.Asset;

			effectBase.enabled = true;
			effectBase.sprite = asset.FindSprite("effect_flare");

			rewardIcon.enabled = true;
			rewardIcon.sprite = asset.GetResultReward(data.mini_mission.reward);

			missionName.text = data.mini_mission.name;
			messageText.text = string.Format("「{0}」を\n{1}個手に入れました。",
				data.mini_mission.reward.content_name,
				data.mini_mission.reward.quantity);
		}

		public void Close()
		{
			animator.SetBool("IsClose", true);
		}
	}
}
