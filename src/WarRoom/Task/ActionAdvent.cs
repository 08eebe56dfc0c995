/*
 * Loads advent schedules with their banners, or shows the advent panel, depending on type. Load
 * builds an enumerator that each update steps once, and the action ends on the update where it
 * finishes. Backing out from Show returns to the area.
 */
using Nordatro;
using Model;
using System.Collections.Generic;
using UnityEngine;

namespace WarRoom.Task
{
	public class ActionAdvent : WarRoomActionTask
	{
		public enum Type
		{
			Load = 0,
			Show = 1,
		}

		/// <summary>
		/// Defaults to Load, whose value is zero.
		/// </summary>
		public Type type = new Type();
		private System.Collections.IEnumerator enumerator = null;

		protected override string info { get { return "Advent" + type; } }

		protected override void OnExecute()
		{
			base.OnExecute();

			if (type == Type.Load)
			{
				enumerator = LoadAdvent();
			}

			if (type == Type.Show)
			{
				ShowAdvent();
			}
		}

		protected override void OnUpdate()
		{
			if (enumerator != null)
			{
				bool hasNext = enumerator.MoveNext();
				if (hasNext == false)
				{
					enumerator = null;
				}
			}

			// Show sets no enumerator, so it ends on its first update.
			if (enumerator == null)
			{
				EndAction();
			}
		}

		protected override void OnBack()
		{
			if (type == Type.Show)
			{
				WarRoomManager.State.SendEvent(EventKey.Area);
			}
		}

		private System.Collections.IEnumerator LoadAdvent()
		{
			SceneFront.TryShowLoading(true, true);

			Model.AdventScheduleList list = null;
			ApiCall.GetMultiAdventSchedules
				(
					delegate (Model.AdventScheduleList data) 
					{
						list = data;
					}
				);
			// Waits frame by frame until the API callback assigns the list.
			while (list == null)
			{
				yield return null;
			}

			WarRoomManager.Data.SetAdventSchedule(list);

			foreach (Model.AdventSchedule advent in list.advent_schedules)
			{
                int id = advent.banner_texture_id;
				System.Collections.IEnumerator load = WarRoomManager.Asset.LoadAdventBanner(id);
				// Banners load one after another, advancing one step per frame.
				while (load.MoveNext())
				{
					yield return null;
				}
			}
		}

		private void ShowAdvent()
		{
			SceneFront.TryShowLoading(false, true);
			WarRoomManager.UI.Area.SetActive(false);
			WarRoomManager.UI.Advent.SetActive(true);
			WarRoomManager.UI.Advent.Setup();
		}
	}
}
