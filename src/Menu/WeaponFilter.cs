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
		
		public WeaponFilter(UITable parent, Dictionary<int,GameObject> parentList, Dictionary<int,ClientWeapon> weapons)
		{
			this.table = parent;
			this.parentList = parentList;
			this.weapons = weapons;
			this.sort = new WeaponSort(this.table, this.parentList, this.weapons);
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
			
			// Element 0 means no filter: names become the sorted index so alphabetic ordering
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
				// Switches to alphabetic sorting only for this reposition, then turns sorting off
				// so later layout keeps the order.
				this.table.sorting = UITable.Sorting.Alphabetic;
				this.table.repositionNow = true;
				this.table.sorting = UITable.Sorting.None;
			}
		}
	}
}
