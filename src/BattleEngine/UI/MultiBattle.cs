/*
 * Manages the friend grid of a multiplayer battle: CreateFriend clones the friend prefab under the
 * grid and fills its BattleFriend, and Clear removes every grid child.
 */
using UnityEngine;

namespace BattleEngine.UI
{
	public class MultiBattle : MonoBehaviour
	{
		[SerializeField]
		Prefab		friendPrefab;
		[SerializeField, Space(10)]
		FriendEntry	friendEntry;
		[SerializeField]
		RectTransform	grid;

		public FriendEntry	Entry		{ get { return friendEntry; } }

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void Clear()
		{
			foreach (var child in grid) {
				// Unity runs Destroy at the end of the frame, so the loop still visits every child
				// and they stay in the grid until then.
				Object.Destroy(((Transform)child).gameObject);
			}
		}

		public BattleFriend CreateFriend(FriendPlayer friend)
		{
			var obj		= friendPrefab.CloneAsChildren(grid, CloneMode.FollowParent);
			var rt		= obj.transform as RectTransform;
			rt.localScale	= Vector3.one;

			var bf		= obj.GetComponent<BattleFriend>();
			bf.Setup(friend);

			return bf;
		}
	}
}
