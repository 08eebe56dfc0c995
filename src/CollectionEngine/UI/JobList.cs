/*
 * Builds the job grid with one tile per master job, filled with the owned record when the player
 * has the job and the bare master job otherwise. The tiles are then sorted through the grid's
 * custom comparer. The sort menu calls SetSortFilter to pick rank or number order and to show only
 * jobs whose abilities match an element or weapon type. ClearParts destroys the tiles and resets
 * the filter to ALL, which matches the all-visible state a fresh MakeListParts produces.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CollectionEngine.UI
{
	public class JobList : MonoBehaviour
	{
		[SerializeField] Prefab partsPrefab;
		[SerializeField] UIDraggableCamera draggable;
		[SerializeField] UIGrid grid;

		public JobFilterType jobFilter;

		/// <summary>
		/// Tiles are keyed by job id, so a second MakeListParts only adds jobs not yet built.
		/// </summary>
		Dictionary<int, JobParts> jobParts = new Dictionary<int, JobParts>();

		//--- Public ---
		public void SetEnable(bool value) { grid.gameObject.SetActive(value); }

		public void MakeListParts()
		{
			var transform = grid.transform;
			foreach (var job in Nordatro.MasterData.Jobs)
			{
				if (jobParts.ContainsKey(job.Key)) continue;

				var obj = partsPrefab.CloneAsChildren(transform, CloneMode.FollowParent);
				obj.transform.localScale = Vector3.one;

				var parts = obj.GetComponent<JobParts>();
				jobParts[job.Key] = parts;

				var userJob = CollectionScene.Manager.GetUserJob(job.Value);
				if (userJob != null) parts.Setup(userJob, draggable);
				else parts.Setup(job.Value, draggable);
			}

			SetGridSort();
		}

		void SetGridSort()
		{
			// The draggable camera goes back to its origin before each re-sort.
			draggable.transform.localPosition = Vector3.zero;

			grid.sorting = UIGrid.Sorting.Custom;
			grid.onCustomSort = GridNumberSort;
			grid.enabled = true;
		}

		public void ClearParts()
		{
			foreach (Transform child in grid.transform) Destroy(child.gameObject);
			jobParts.Clear();
			jobFilter = JobFilterType.ALL;
		}

		static int GridNumberSort(Transform a, Transform b)
		{
			var prefabA = a.GetComponent<JobParts>();
			var prefabB = b.GetComponent<JobParts>();
			// Ascending sort_order.
			return prefabA.Job.sort_order - prefabB.Job.sort_order;
		}

		static int GridRankSort(Transform a, Transform b)
		{
			var prefabA = a.GetComponent<JobParts>();
			var prefabB = b.GetComponent<JobParts>();

			// Higher rarity comes first. Rarity 5 against 3 gives 3 - 5 = -2, placing a ahead;
			// equal rarity falls back to sort_order.
			int row = prefabB.Job.rarity - prefabA.Job.rarity;
			if (row == 0) return prefabA.Job.sort_order - prefabB.Job.sort_order;
			return row;
		}

		public void SetSortFilter(SortType type, JobFilterType filter)
		{
			draggable.transform.localPosition = Vector3.zero;

			grid.sorting = UIGrid.Sorting.Custom;
			// Any type but Rank, including Close, sorts by number.
			if (type == SortType.Rank) grid.onCustomSort = GridRankSort;
			else grid.onCustomSort = GridNumberSort;

			// The filter is reapplied only when it changes, since tile visibility persists between
			// calls.
			if (jobFilter != filter)
			{
				SetFilter(filter);
				jobFilter = filter;
			}

			grid.enabled = true;
		}

		void SetFilter(JobFilterType filter)
		{
			var element = 0;
			var weapon = 0;
			// A filter sets either an element code or a weapon type code. ALL and any unlisted
			// filter leave both codes zero, which shows every tile.
			switch (filter)
			{
				case JobFilterType.ElementBright: element = 4; break;
				case JobFilterType.ElementDark: element = 5; break;
				case JobFilterType.ElementFire: element = 1; break;
				case JobFilterType.ElementWater: element = 2; break;
				case JobFilterType.ElementWind: element = 3; break;
				case JobFilterType.TypeAxe: weapon = 7; break;
				case JobFilterType.TypeBallista: weapon = 6; break;
				case JobFilterType.TypeBowgun: weapon = 5; break;
				case JobFilterType.TypeFist: weapon = 10; break;
				case JobFilterType.TypeGrimoire: weapon = 11; break;
				case JobFilterType.TypeKatana: weapon = 3; break;
				case JobFilterType.TypeLongSword: weapon = 2; break;
				case JobFilterType.TypeScythe: weapon = 12; break;
				case JobFilterType.TypeSpear: weapon = 8; break;
				case JobFilterType.TypeStaff: weapon = 4; break;
				case JobFilterType.TypeSword: weapon = 1; break;
				case JobFilterType.TypeThrow: weapon = 9; break;
			}

			if (0 < element)
			{
				// A tile stays visible when its job has at least one ability matching the code.
				foreach (var parts in jobParts) parts.Value.gameObject.SetActive(0 < parts.Value.Job.GoodElementAbilityCount(element));
			}
			else if (0 < weapon)
			{
				foreach (var parts in jobParts) parts.Value.gameObject.SetActive(0 < parts.Value.Job.GoodWeaponTypeAbilityCount(weapon));
			}
			else
			{
				foreach (var parts in jobParts) parts.Value.gameObject.SetActive(true);
			}
		}
	}
}
