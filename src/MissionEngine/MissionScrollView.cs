/*
 * Builds the scrolling mission list. Init sizes the view and its clip region, and AddMission
 * clones one MissionScrollParts row per mission under the grid, in list order, then repositions
 * the grid.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MissionEngine
{
	public class MissionScrollView : MonoBehaviour
	{
		[SerializeField]
		private Prefab scrollPartsPrefab;
		[Space(5)]
		[SerializeField]
		private UIScrollView scrollView;
		[SerializeField]
		private UIPanel panel;
		[SerializeField]
		private UIGrid grid;

		public void Init()
		{
			var rt = transform as RectTransform;
			rt.localScale = Vector3.one;
			rt.sizeDelta = Vector2.zero;
			rt.anchoredPosition = Vector2.zero;
			var vec4 = Vector4.zero;
			vec4.z = rt.rect.width;
			vec4.w = rt.rect.height;
			// The clip region is centered at the origin and is as wide and tall as the rect after
			// its size delta is zeroed.
			panel.baseClipRegion = vec4;
		}

		public void AddMission(List<Mission> missions)
		{
			var parent = grid.transform;

			foreach (var mission in missions)
			{
				var gameObject = scrollPartsPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
				gameObject.transform.localScale = Vector3.one;
				var missionItem = gameObject.GetComponent<MissionScrollParts>();
				missionItem.Setup(mission);
				// Each row gets the scroll view in its UIDragScrollView, so dragging a row scrolls
				// the list.
				var dragView = gameObject.GetComponent<UIDragScrollView>();
				dragView.scrollView = scrollView;
			}

			grid.Reposition();
		}
	}
}
