using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Nordatro;
using Model;
using RepairEngine;
using ReinforceEngine;

namespace Menu
{
	public class WeaponFilter
	{
		private UITable table;
		private Dictionary<int,GameObject> parentList;
	    private Dictionary<int,ClientWeapon> weapons;
	    
		private Dictionary<int,ClientWeapon> filteredWeapons;
		private WeaponSort sort;

		private UIGrid grid;
		private Dictionary<int,WeaponCollection> collections;
		
		public WeaponFilter(UITable parent, Dictionary<int,GameObject> parentList, Dictionary<int,ClientWeapon> weapons)
		{
			this.table = parent;
			this.parentList = parentList;
			this.weapons = weapons;
			this.sort = new WeaponSort(this.table, this.parentList, this.weapons);
		}
		
		/// <summary>
		/// The weapon book's filter: its rows sit in a grid, keyed by weapon id, one for each
		/// book entry.
		/// </summary>
		public WeaponFilter(UIGrid parent, Dictionary<int,GameObject> parentList, Dictionary<int,WeaponCollection> collections)
		{
			this.grid = parent;
			this.parentList = parentList;
			this.collections = collections;
		}

		/// <summary>
		/// Filtering for the weapon book: element 0 shows every entry, another element only the
		/// entries of that element. The rows left shown are named after their rank in weapon id
		/// order, and the grid lays them out again after the callback.
		/// </summary>
		public void CollectionFiltering(int elementId, Action callback)
		{
			foreach (var item in parentList.Values)
			{
				item.SetActive(true);
			}

			var ids = collections.Values
				.Where(c => elementId == 0 || c.elementId == elementId)
				.Select(c => c.weaponId)
				.OrderBy(id => id)
				.ToList();

			foreach (var item in parentList)
			{
				int index = ids.IndexOf(item.Key);
				if (index < 0)
				{
					item.Value.SetActive(false);
				}
				else
				{
					item.Value.name = index.ToString();
				}
			}

			callback();

			if (this.grid != null)
			{
				this.grid.onCustomSort = WeaponSort.SortByNumericName;
				this.grid.repositionNow = true;
			}
		}

		/// <summary>
		/// Every entry is shown first, so a previous filter never leaves items hidden.
		/// </summary>
		public void Filtering(int elementId, Action callback)
		{
			foreach (var item in parentList.Values)
			{
				item.SetActive(true);
			}
			
			// Element 0 means no filter: names become the sorted index so ordering by name
			// follows the sort.
			if (elementId == 0)
			{
				var ids = sort.WeaponIdSort().ToList();
				
				foreach(var num in ids.Select((v, i) => new { v, i}))
				{
					((GameObject)parentList[num.v]).name = num.i.ToString();
				}
			}
			else 
			{
				// Keeps only weapons whose master element matches; keys must match parentList
				// keys.
				filteredWeapons = weapons.Where((v,i) => v.Value.userWeapon.weapon.element_id == elementId)
					  .ToDictionary(m => m.Key, m => m.Value);
				
				// 選ばれなかったWeaponは非表示にして、、選ばれたWeaponはsortする
				foreach(var item in parentList)
				{
					if(filteredWeapons.Keys.Contains(item.Key))
					{
						((GameObject)parentList[item.Key]).name = 0.ToString();
					}
					else {
						parentList[item.Key].SetActive(false);
					}
				}
			}
			
			// The callback runs after names and visibility are set but before the table is
			// repositioned.
			callback();
			
			if (this.table != null)
			{
				// Switches to numeric custom sorting only for this reposition, then turns sorting
				// off so later layout keeps the order; "10" sorts after "2".
				this.table.onCustomSort = WeaponSort.SortByNumericName;
				this.table.sorting = UITable.Sorting.Custom;
				this.table.Reposition();
				this.table.sorting = UITable.Sorting.None;
				this.table.onCustomSort = null;
			}
		}
	}
}
