/*
 * Rebuilds the confirm screen's reward grid for a mission. Old slots are cleared, then one
 * ConfirmItem clone is made per reward ID and then per drop ID, with drops flagged to show the
 * question mark.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MissionEngine
{
	public class ConfirmReward : MonoBehaviour
	{
		[SerializeField]
		private Prefab rewardPrefab;
		[SerializeField]
		private UIGrid grid;
		[SerializeField]
		private List<ConfirmItem> items;

		public void AddReward(Mission mission)
		{
			foreach (Transform child in grid.transform)
			{
				Destroy(child.gameObject);
			}
			// Destroy only takes effect at the end of the frame, so detaching the children right
			// away keeps the old slots out of the grid before the new ones are added.
			grid.transform.DetachChildren();
			items.Clear();

			var parent = grid.transform;

			foreach (var rewardId in mission.RewardItems)
			{
				CreateItem(parent, rewardId, false);
			}

			foreach (var dropId in mission.DropItems)
			{
				CreateItem(parent, dropId, true);
			}

			grid.enabled = true;
		}

		private void CreateItem(Transform parent, int id, bool isQuestion)
		{
			var gameObject = rewardPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
			gameObject.transform.localScale = Vector3.one;
			var confirmReward = gameObject.GetComponent<ConfirmItem>();
			confirmReward.Setup(id, isQuestion);
		}
	}
}
