/*
 * Runs the area screen. Setup and ResetList rebuild the reuse scroll for the user's areas, collect
 * each list item's AreaItem into items and call HideEnable(false) on them. RefreshList refreshes
 * the contents and repeats that call. SetMoveArea marks the visible item for an area and hands its
 * center position and user-area data to the AreaTween.
 */
namespace WarRoom.UI
{
	using UnityEngine;
	using Extensions;
	using System.Collections.Generic;

	/// <summary>
	/// エリア画面.
	/// </summary>
	public class UIArea : MonoBehaviour
	{
		#region 編集用フィールド

		[SerializeField]
		private Nordatro.ReuseScroll reuseScroll;

		[SerializeField]
		private AreaTween areaTween;
		#endregion

		#region プロパティ

		public AreaTween Tween
		{
			get
			{
				return this.areaTween;
			}
		}
		#endregion

		#region プライベートフィールド

		private List<AreaItem> items = new List<AreaItem>();
		#endregion

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		/// <summary>エリア画面の情報を反映する.</summary>
		public void Setup()
		{
			this.reuseScroll.InitPanel();
			this.reuseScroll.Setup(WarRoomManager.Data.UserAreas.Length);
			// items is rebuilt on each call, so SetMoveArea only sees the current list items.
			this.items.Clear();

			foreach (var rt in this.reuseScroll.ListItems)
			{
				var item = rt.GetComponent<AreaItem>();
				item.HideEnable(false);
				this.items.Add(item);
			}
		}

		public void ResetList()
		{
			this.reuseScroll.Reset(WarRoomManager.Data.UserAreas.Length);
			this.items.Clear();

			foreach (var rt in this.reuseScroll.ListItems)
			{
				var item = rt.GetComponent<AreaItem>();
				item.HideEnable(false);
				this.items.Add(item);
			}
		}

		public void RefreshList()
		{
			this.reuseScroll.Refresh();

			foreach (var item in this.items)
			{
				item.HideEnable(false);
			}
		}

		public void SetMoveArea(int areaId)
		{
			// If no active item matches, a zero position is passed to the tween.
			var centerPosition = Vector3.zero;

			foreach (var item in this.items)
			{
				// Only active items are checked, and the first match ends the search.
				if (item.gameObject.activeSelf && item.AreaId == areaId)
				{
					item.HideEnable(true);
					centerPosition = item.CenterPosition;
					break;
				}
			}

			var uas = WarRoomManager.Data.UserAreas;
			// The user area is looked up in the full data, whether or not a list item for it is
			// visible.
			var ua = uas.FindData(_ua => _ua.area_id == areaId);

			this.Tween.SetArea(ua, centerPosition);
		}

		/// <summary>降臨イベント画面を開く.</summary>
		public void OpenAdvent()
		{
			WarRoomManager.State.SendEvent(Task.EventKey.Advent);
		}
	}
}
