/*
 * Keeps the poll's voting record from the server and a rarity-grouped, sorted view of its
 * candidate weapons. SetVoting must come first, because SetResult, GetVoteCount and
 * CreateSortGirls all read Voting. GetSortGirlIds only sees the groups built by the last
 * CreateSortGirls call.
 */
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using Nordatro.Sort;
using Model;

namespace Poll
{
	public class PollData
	{
		// 外部参照され、内部で操作されるもの
		// Properties
		public Voting Voting { get; private set; }
		public WeaponSort GirlSort { get; set; }

		// 内部参照するもの
		// Variable
		private Dictionary<int, List<int>> sortGirlHash = new Dictionary<int, List<int>>();

		// 外部参照するもの
		// Methods
		public void SetVoting(Voting data)
		{
			Voting = data;
		}

		/// <summary>
		/// Merges a vote response. It replaces the stored count for the voted weapon or appends it,
		/// so three counts with none for weapon 7 become four. Then it copies the new ticket
		/// holdings.
		/// </summary>
		public void SetResult(VoteResult result)
		{
			int index = Voting.vote_counts.FindDataIndex(vc => vc.weapon_id == result.vote_count.weapon_id);
			if (0 <= index) {
				Voting.vote_counts[index] = result.vote_count;
			} else {
				var list = new List<VoteCount>(Voting.vote_counts);
				list.Add(result.vote_count);
				Voting.vote_counts = list.ToArray();
			}

			Voting.ticket1_quantity = result.ticket1_quantity;
			Voting.ticket2_quantity = result.ticket2_quantity;
		}

		public int GetVoteCount(int weaponId)
		{
			var count = Voting.vote_counts.FindData(v => v.weapon_id == weaponId);
			return count == null ? 0 : count.count;
		}

		public Weapon GetWeapon(int id)
		{
			return MasterData.GetWeapon(id);
		}

		public void CreateSortGirls()
		{
			// Sorts once, then splits the ids by rarity and keeps that order: ids [5,2,9] with
			// rarities 3,4,3 give 3→[5,9] and 4→[2].
			var ids = Voting.candidate_weapon_ids.Select(id => GetWeapon(id)).SortIds(GirlSort);
			sortGirlHash.Clear();
			for (int i=0; i<ids.Length; i++) {
				var weapon = GetWeapon(ids[i]);
				List<int> list;
				if (!sortGirlHash.TryGetValue(weapon.rarity, out list)) {
					list = new List<int>();
					sortGirlHash.Add(weapon.rarity, list);
				}
				list.Add(ids[i]);
			}
		}

		public IList<int> GetSortGirlIds(int rarity)
		{
			return sortGirlHash.TryGetValue(rarity);
		}

		public void Clear()
		{
			Voting = null;
			sortGirlHash.Clear();
			GirlSort = SortMenuData.PollWeaponSort;
		}
	}
}
