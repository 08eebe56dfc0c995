/*
 * Keeps the user's mini missions in a dictionary keyed by mission id, along with the sort settings
 * and the last sorted id list. Adding replaces any entry with the same id, so a refreshed mission
 * overwrites the old one. IsLoaded only tests for at least one mission, so an empty list counts as
 * not loaded.
 */
namespace MiniMission {
	using System.Collections.Generic;
	using Nordatro;
	using Nordatro.Sort;
	using Model;

	public class MiniMissionData {
		
		private Dictionary<int, UserMiniMission> missions = new Dictionary<int, UserMiniMission>();
		private MiniMissionSort sort = new MiniMissionSort();

		public Dictionary<int, UserMiniMission> Missions {
			get {
				return missions;
			}
		}

		public MiniMissionSort Sort {
			get {
				return sort;
			}
		}

		public bool IsLoaded {
			get {
				return 0 < missions.Count;
			}
		}

		public int[] SortMiniMissionIds { get; private set; }

		public void AddUserMiniMissions(UserMiniMission[] array) {
			if (array.IsNullOrEmpty()) {
				return;
			}
			foreach (var mission in array) {
				missions[mission.id] = mission;
			}
		}

		public void RemoveMiniMission(UserMiniMission data) {
			missions.Remove(data.id);
		}

		/// <summary>
		/// The sorted ids are cached for callers that read SortMiniMissionIds; call this again
		/// after missions change.
		/// </summary>
		public int[] CreateSortData() {
			var sort_ids = UserMiniMissionExtensions.SortIds(missions.Values, sort);
			SortMiniMissionIds = sort_ids;
			return sort_ids;
		}

		public UserMiniMission FindUserMission(int id) {
			return missions.TryGetValue(id);
		}

		public void Clear() {
			missions.Clear();
			sort.Clear();
		}
	}
}
