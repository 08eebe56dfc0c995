/*
 * Orders and filters a set of grid items keyed by id. Each GameObject is renamed to its position,
 * and the parent UIGrid then sorts by that name read as a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using UnityEngine;

namespace GuildEngine {
	public class GuildSort {
		private UIGrid _grid;
		private Dictionary<int, GameObject> _objectList = new Dictionary<int, GameObject>();
		private int count;
		public int Count { get { return this.count; } }

		public GuildSort (Dictionary<int, GameObject> objectList) {
			this._objectList = objectList;
			if (objectList.Count > 0) {
				// The grid is taken from the first item's parent, so only items under that same
				// parent are repositioned by Sort.
				this._grid = objectList.First().Value.transform.parent.GetComponent<UIGrid>();
			}
		}

		public void Rename (int[] order) {
			foreach (var p in order.Select((v, i) => new { v, i })) {
				this._objectList[p.v].name = p.i.ToString();
			}
		}

		public void Sort () {
			this._grid.onCustomSort = SortByNumericName;
			this._grid.repositionNow = true;
		}

		/// <summary>
		/// Example: with items 10, 20 and 30 filtered by [30, 10], item 20 is hidden and count is
		/// 2. Rename then names 30 as 0 and 10 as 1, so the grid shows 30 before 10. Hidden items
		/// keep their previous names.
		/// </summary>
		public void Filter (int[] ids) {
			count = 0;
			foreach (var p in this._objectList.Select((v, i) => new { v, i })) {
				if (ids.Contains(p.v.Key)) {
					this._objectList[p.v.Key].name = p.i.ToString();
					this._objectList[p.v.Key].SetActive(true);
					count++;
				} else {
					this._objectList[p.v.Key].SetActive(false);
				}
			}
			this.Rename(ids);
			this.Sort();
		}

		/// <summary>
		/// When both names parse as numbers they are compared by value, so 9 sorts before 10;
		/// otherwise a plain string comparison decides the order.
		/// </summary>
		private int SortByNumericName (Transform a, Transform b) {
			decimal x, y;
			if (decimal.TryParse(a.name, out x) && decimal.TryParse(b.name, out y)) {
				return x.CompareTo(y);
			}
			return String.Compare(a.name, b.name);
		}
	}
}
