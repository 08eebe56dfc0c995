/*
 * Holds the player's owned weapons and jobs, keyed for lookup, and builds filtered, sorted rows
 * for the collection lists from master data. Weapons are grouped by base id into sets. Those sets
 * pass through the WeaponSearch filters and order and are packed into rows of up to five, with
 * empty header rows between rarities when ordered by rank. Jobs go through JobFilter and are cut
 * into arrays of five. Pending storage toggles sit in a separate map on top of each owned weapon's
 * in_depot flag, and GetApiData reports only the ones that differ. SetUserWeapon, SetUserJobs and
 * both search objects must be set before the Create methods run.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CollectionEngine
{
	public class CollectionData
	{
		public Dictionary<int, Model.UserWeapon> UserWeapons { get; private set; }
		public Dictionary<int, Model.UserJob> UserJobs { get; private set; }
		public IList<UnitData> SliceWeapons { get { return sliceWeapons; } }
		public IList<Model.Job[]> SliceJobs { get { return sliceJobs; } }
		public WeaponSearch WeaponSearch { get; set; }
		public JobFilter JobFilter { get; set; }
		List<UnitData> sliceWeapons = new List<UnitData>();
		List<Model.Job[]> sliceJobs = new List<Model.Job[]>();
		/// <summary>
		/// Pending storage state per base id, layered over in_depot; an entry equal to in_depot
		/// means no change.
		/// </summary>
		Dictionary<int, bool> storageWeapons = new Dictionary<int, bool>();
		public Model.UserWeapon GetUserWeapon(int baseId) { return UserWeapons.TryGetValue(baseId); }
		public void SetUserWeapon(Model.UserWeapon[] userWeapons)
		{
			// Keys are the base ids of each owned weapon's master entry, and duplicate base ids
			// would make ToDictionary throw. Pending toggles are discarded because they refer to
			// the previous list.
			UserWeapons = userWeapons.ToDictionary(uw => uw.TryGetWeapon().base_id);
			storageWeapons.Clear();
		}

		public bool SwitchStorage(int baseId)
		{
			// The first toggle starts from the inverse of in_depot, and later toggles flip the
			// pending value. Example: with in_depot true the first call returns false and the
			// second returns true.
			if (storageWeapons.ContainsKey(baseId))
				storageWeapons[baseId] = !storageWeapons[baseId];
			else if (UserWeapons.ContainsKey(baseId))
				storageWeapons[baseId] = !UserWeapons[baseId].in_depot;
			return storageWeapons[baseId];
		}

		public bool InStorage(int baseId)
		{
			if (storageWeapons.ContainsKey(baseId))
				return storageWeapons[baseId];
			// Without a pending toggle, a weapon the player does not own counts as not in storage.
			return UserWeapons.ContainsKey(baseId) && UserWeapons[baseId].in_depot;
		}

		public void GetApiData(out int[] inIds, out int[] outIds)
		{
			var inSet = new HashSet<int>();
			var outSet = new HashSet<int>();
			// Only pending entries that differ from in_depot are reported, so a weapon toggled
			// twice is left out. The ids are owned weapon ids, not base ids. Example: in_depot
			// false with pending true puts that weapon's id into inIds.
			foreach (var kvp in storageWeapons)
			{
				Model.UserWeapon userWeapon;
				if (!UserWeapons.TryGetValue(kvp.Key, out userWeapon)) continue;
				if (userWeapon.in_depot == kvp.Value) continue;
				if (kvp.Value) inSet.Add(userWeapon.id);
				else outSet.Add(userWeapon.id);
			}
			inIds = inSet.ToArray();
			outIds = outSet.ToArray();
		}

		public void CreateSortWeaponBaseSet(bool inWarehouse = false)
		{
			var baseSets = new List<WeaponBaseSet>();
			// Each displayable master weapon goes into the set for its base id, so a set holds the
			// evolution stages of one base weapon.
			foreach (var weapon in Nordatro.MasterData.Weapons)
			{
				if (!weapon.Value.displayable) continue;
				var baseSet = baseSets.Find(w => w.BaseId == weapon.Value.base_id);
				if (baseSet == null)
				{
					baseSet = new WeaponBaseSet(weapon.Value.base_id);
					baseSet.Add(weapon.Value);
					baseSets.Add(baseSet);
				}
				else baseSet.Add(weapon.Value);
			}

			sliceWeapons.Clear();
			// Filters and orders read the stage at index 0 of each set. An empty element or type
			// set disables that filter, and each Select filter is skipped when it is None.
			IEnumerable<WeaponBaseSet> creator = baseSets.AsEnumerable();

			// フィルター
			if (0 < WeaponSearch.elements.Count)
				creator = creator.Where(w => WeaponSearch.elements.Contains(w[0].element_id));
			if (0 < WeaponSearch.types.Count)
				creator = creator.Where(w => WeaponSearch.types.Contains(w[0].weapon_type_id));
			if (inWarehouse)
				creator = creator.Where(w => UserWeapons.ContainsKey(w.BaseId));

			if (WeaponSearch.storage != WeaponSearch.Select.None)
				creator = creator.Where(WhereStorage);
			if (WeaponSearch.favorite != WeaponSearch.Select.None)
				creator = creator.Where(WhereFavorite);
			if (WeaponSearch.equipment != WeaponSearch.Select.None)
				creator = creator.Where(WhereEquipment);
			if (WeaponSearch.memory != WeaponSearch.Select.None)
				creator = creator.Where(WhereMemory);
			if (WeaponSearch.possess != WeaponSearch.Select.None)
				creator = creator.Where(WhereUnknown);

			switch (WeaponSearch.order)
			{
				case WeaponSearch.Order.ID:
					creator = creator.OrderBy(wb => wb[0].sort_order);
					break;
				case WeaponSearch.Order.Rank:
					creator = creator.OrderBy(wb => wb[0].rarity).
						ThenBy(wb => wb[0].sort_order);
					break;
				case WeaponSearch.Order.Name:
					creator = creator.OrderBy(wb => wb[0].kana).
						ThenBy(wb => wb[0].sort_order);
					break;
                case WeaponSearch.Order.Bust:
					creator = creator.OrderBy(wb => wb[0].bust).
						ThenBy(wb => wb[0].sort_order);
					break;
                case WeaponSearch.Order.Height:
					creator = creator.OrderBy(wb => wb[0].height_value).
						ThenBy(wb => wb[0].sort_order);
					break;
				case WeaponSearch.Order.Get:
                    creator = creator.OrderBy(wb =>
                        {
                            var uw = GetUserWeapon(wb[0].base_id);
                            // With reverse on, unowned sets get int.MinValue so the later Reverse
                            // moves them to the end; otherwise int.MaxValue puts them last
                            // directly. Owned sets order by their owned weapon id.
                            return uw == null ? WeaponSearch.reverse ? int.MinValue : int.MaxValue : uw.id;
                        }).
                        ThenBy(wb => wb[0].sort_order);
                    break;
			}

			// Reverse flips the whole order, tie-breakers included; with the defaults (Rank,
			// reversed) the highest rarity comes first.
			if (WeaponSearch.reverse)
				creator = creator.Reverse();

			// スライス
			int count = creator.Count();
			int index = 0;
			int rarity = -1;
			UnitData data = null;
			// Example in rank order with rarities 5, 5, 4: the rows are header(5), [5, 5],
			// header(4), [4].
			while (index < count)
			{
				var weapon = creator.ElementAtOrDefault(index);
				if (weapon == null) break;
				if (rarity != weapon[0].rarity)
				{
					rarity = weapon[0].rarity;
					if (WeaponSearch.order == WeaponSearch.Order.Rank)
					{
						// In rank order, each rarity change adds an empty UnitData as a header and
						// forces a new row, so no row mixes rarities. Under other orders, rows
						// fill to five regardless of rarity and keep the rarity current when they
						// were opened.
						sliceWeapons.Add(new UnitData(rarity));
						data = null;
					}
				}
				// A new row opens for the first item and whenever the current row already holds
				// five.
				if (data == null || data.Limited)
				{
					data = new UnitData(rarity);
					sliceWeapons.Add(data);
				}
				data.Add(weapon);
				index++;
			}
		}

		private bool WhereStorage(WeaponBaseSet baseSet)
		{
			bool inStorage = false;
			if (UserWeapons.ContainsKey(baseSet.BaseId))
				inStorage = UserWeapons[baseSet.BaseId].in_depot;
			// Unowned sets count as not stored, so Off keeps them and On drops them; the other
			// status filters below follow the same pattern.
			return (WeaponSearch.storage == WeaponSearch.Select.On) ? inStorage : !inStorage;
		}

		private bool WhereFavorite(WeaponBaseSet baseSet)
		{
			bool isFavorite = false;
			if (UserWeapons.ContainsKey(baseSet.BaseId))
				isFavorite = UserWeapons[baseSet.BaseId].favorite;
			return (WeaponSearch.favorite == WeaponSearch.Select.On) ? isFavorite : !isFavorite;
		}

		private bool WhereEquipment(WeaponBaseSet baseSet)
		{
			bool using_ = false;
			if (UserWeapons.ContainsKey(baseSet.BaseId))
				using_ = UserWeapons[baseSet.BaseId].user_deck_sequence > 0;
			return (WeaponSearch.equipment == WeaponSearch.Select.On) ? using_ : !using_;
		}

		private bool WhereMemory(WeaponBaseSet baseSet)
		{
			bool isMemory = false;
			if (UserWeapons.ContainsKey(baseSet.BaseId))
				isMemory = UserWeapons[baseSet.BaseId].heart;
			return (WeaponSearch.memory == WeaponSearch.Select.On) ? isMemory : !isMemory;
		}

		private bool WhereUnknown(WeaponBaseSet baseSet)
		{
			// Only On restricts the list, to owned sets; Off passes every set, just as None does.
			return (WeaponSearch.possess == WeaponSearch.Select.On) ? UserWeapons.ContainsKey(baseSet.BaseId) : true;
		}

		public Model.UserJob GetUserJob(int jobId)
		{
			Model.UserJob data = null;
			// Returns null for a job the player does not own.
			UserJobs.TryGetValue(jobId, out data);
			return data;
		}

		/// <summary>
		/// Keys are job_id values, and duplicate job ids would make ToDictionary throw.
		/// </summary>
		public void SetUserJobs(Model.UserJob[] userJobs) { UserJobs = userJobs.ToDictionary(uj => uj.job_id); }

		public void CreateSortFilterJobs()
		{
			// The element and type filters keep jobs with at least one matching ability; a value
			// of 0 means no filter.
			IEnumerable<Model.Job> creator = Nordatro.MasterData.Jobs.Values.Where(j => j.displayable);
			// フィルター
			if (0 < JobFilter.element)
				creator = creator.Where(j => 0 < j.GoodElementAbilityCount(JobFilter.element));
			if (0 < JobFilter.type)
				creator = creator.Where(j => 0 < j.GoodWeaponTypeAbilityCount(JobFilter.type));
			if (JobFilter.possess != JobFilter.Select.None)
				creator = creator.Where(j => JobFilter.possess != JobFilter.Select.On || UserJobs.ContainsKey(j.id));
			// 並び替え
			switch (JobFilter.sort)
			{
				case JobFilter.Sort.Class:
					// Class order sorts by rarity, with sort_order breaking ties.
					creator = creator.OrderBy(j => j.rarity).ThenBy(j => j.sort_order);
					break;
				case JobFilter.Sort.Name:
					creator = creator.OrderBy(j => j.kana).ThenBy(j => j.sort_order);
					break;
				default:
					creator = creator.OrderBy(j => j.sort_order);
					break;
			}
			if (JobFilter.reverse)
				creator = creator.Reverse();
			// スライス
			var jobArray = creator.ToArray();
			sliceJobs.Clear();
			// Jobs are cut into arrays of five in list order, each copied from offset count×5.
			// Example: 12 jobs give arrays of 5, 5 and 2.
			int size = 5;
			int rest = jobArray.Length;
			while (0 < rest)
			{
				int length = UnityEngine.Mathf.Min(size, rest);
				var array = new Model.Job[length];
				int index = sliceJobs.Count * size;
				System.Array.Copy(jobArray, index, array, 0, array.Length);
				rest -= array.Length;
				sliceJobs.Add(array);
			}
		}

		public void ClearWeapon()
		{
			sliceWeapons.Clear();
			storageWeapons.Clear();
			// With UserWeapons set to null, SetUserWeapon must run again before any lookup or
			// weapon list build.
			UserWeapons = null;
		}

		public void ClearStorage() { storageWeapons.Clear(); }

        public void ClearJob()
		{
			sliceJobs.Clear();
			UserJobs = null;
		}

		public void Clear()
		{
			// Resets both lists and replaces the search objects with their defaults.
			ClearWeapon();
			ClearJob();
			WeaponSearch = new WeaponSearch();
			JobFilter = new JobFilter();
		}
	}
}
