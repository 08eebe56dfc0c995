/*
 * Orders a set of owned weapons by one of many stats and either returns the new order or applies
 * it to the on-screen rows. Each sort reads its key by reflection from one of three places: a
 * property of the ClientWeapon, a field of its userWeapon, or a field of that userWeapon's weapon
 * object. The lookups use the name constants below. The IEnumerable sorts yield userWeapon ids,
 * which Execute uses to rename the matching GameObjects in parentList to their rank and then has
 * the UITable or UIGrid reposition them. The SortDict methods instead return a new dictionary
 * whose enumeration order is the sorted order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Menu
{
	public class WeaponSort
	{
		/// <summary>
		/// Sort and SortDict map each kind to a label and a lookup path; Fav appears in neither
		/// switch, so Sort does nothing for it and SortDict returns null.
		/// </summary>
		public enum SortKind
		{
			Element,  // name:element_id
			Level,  // name:level
			WeaponType,  // name:weapon_type_id
			MaxHp,  // name:max_hp
			Attack,  // name:attack
			MaxLp,  // name:max_lp
			Defense,  // name:defense
			Heal,    // name:recovery
			Memory,  // name:affection
			Rarity,  // name:rarity
			HpRate,
			Lp,
			Mature,
			LpRate,
			RepairHpRate,
			Fav
		};

		/// <summary>
		/// Picks the lookup path for the string-based SortDict: ClientWeapon reads properties of
		/// ClientWeapon and may use two keys, Weapon reads fields of userWeapon.weapon, UserWeapon
		/// reads fields of userWeapon.
		/// </summary>
		public enum SortType
		{
			ClientWeapon,
			Weapon,
			UserWeapon
		};

		/// <summary>
		/// At most one of table and grid is set, by the matching constructor; Execute repositions
		/// whichever is non-null.
		/// </summary>
		UITable table;
		UIGrid grid;
		/// <summary>
		/// Maps userWeapon ids to row GameObjects; the constructors store the caller's dictionaries
		/// by reference, so later changes by the caller show up in the next sort.
		/// </summary>
		Dictionary<int, GameObject> parentList = new Dictionary<int, GameObject>();
		Dictionary<int, ClientWeapon> weapons = new Dictionary<int, ClientWeapon>();

		/// <summary>
		/// Member names read through reflection, matched case-sensitively: the first two name
		/// ClientWeapon.userWeapon and its weapon field, and the rest name members used as sort
		/// keys.
		/// </summary>
		const string userWeaponLabel = "userWeapon";
		const string weaponLabel = "weapon";
		const string hpLabel = "hp";
		const string lpLabel = "lp";

		const string nameLabel = "name";
		/// <summary>
		/// HpRate and LpRate are read as properties of ClientWeapon; the labels below are read as
		/// fields of userWeapon or of its weapon object, depending on which sort uses them.
		/// </summary>
		const string hpRateLabel = "HpRate";
		const string lpRateLabel = "LpRate";
		const string elementLabel = "element_id";
		const string levelLabel = "level";
		const string rarityLabel = "rarity";
		const string maxHpLabel = "max_hp";
		const string maxLpLabel = "max_lp";
		const string attackLabel = "attack";
		const string defenseLabel = "defense";
		const string healLabel = "recovery";
		const string memoryLabel = "affection";
		const string matureLabel = "mature";
		const string weaponTypeLabel = "weapon_type_id";

		public WeaponSort(UITable parent, Dictionary<int, GameObject> parentList, Dictionary<int, ClientWeapon> weapons)
		{
			table = parent;
			this.parentList = parentList;
			this.weapons = weapons;
		}

		public WeaponSort(UIGrid parent, Dictionary<int, GameObject> parentList, Dictionary<int, ClientWeapon> weapons)
		{
			grid = parent;
			this.parentList = parentList;
			this.weapons = weapons;
		}

		/// <summary>
		/// Only weapons is set; parentList stays empty and neither table nor grid is set, so the
		/// returning methods such as SortDict and WeaponIdSort work, while Execute needs a row for
		/// every id.
		/// </summary>
		public WeaponSort(Dictionary<int, ClientWeapon> weapons)
		{
			this.weapons = weapons;
		}

		/// <summary>
		/// For ClientWeapon both labels are used, with label2 deciding the final order as in the
		/// two-key ClientSortDict; the other types ignore label2 and isAsk2.
		/// </summary>
		public Dictionary<int, ClientWeapon> SortDict(SortType type, string label, string label2, bool isAsk, bool isAsk2)
		{
			switch (type)
			{
				case SortType.ClientWeapon:
					return ClientSortDict(label, label2, isAsk, isAsk2);
				case SortType.Weapon:
					return MasterSortDict(label, isAsk);
				case SortType.UserWeapon:
					return UserWeaponSortDict(label, isAsk);
				default:
					return ClientSortDict(label, isAsk);
			}
		}

		/// <summary>
		/// Gives the same order as Sort with RepairHpRate, ranking rows by the HpRate property
		/// alone; LpSort below matches Sort with LpRate.
		/// </summary>
		public void HpSort(bool isAsk)
		{
			Execute(ClientSort(hpRateLabel, isAsk));
		}

		public void LpSort(bool isAsk)
		{
			Execute(ClientSort(lpRateLabel, isAsk));
		}

		/// <summary>
		/// Ranks the rows through Execute, with isAsk true meaning ascending. Element, Rarity and
		/// WeaponType read the master weapon's fields, HpRate, RepairHpRate and LpRate read
		/// ClientWeapon properties, and the rest read userWeapon fields.
		/// </summary>
		public void Sort(SortKind sortKind, bool isAsk)
		{
			switch (sortKind)
			{
				case SortKind.Element:
					Execute(MasterSort(elementLabel, isAsk));
					break;

				case SortKind.Level:
					Execute(UserWeaponSort(levelLabel, isAsk));
					break;

				case SortKind.MaxHp:
					Execute(UserWeaponSort(maxHpLabel, isAsk));
					break;

				case SortKind.MaxLp:
					Execute(UserWeaponSort(maxLpLabel, isAsk));
					break;

				case SortKind.Attack:
					Execute(UserWeaponSort(attackLabel, isAsk));
					break;

				case SortKind.Defense:
					Execute(UserWeaponSort(defenseLabel, isAsk));
					break;

				case SortKind.Heal:
					Execute(UserWeaponSort(healLabel, isAsk));
					break;

				case SortKind.Rarity:
					Execute(MasterSort(rarityLabel, isAsk));
					break;

				case SortKind.Memory:
					Execute(UserWeaponSort(memoryLabel, isAsk));
					break;

				case SortKind.WeaponType:
					Execute(MasterSort(weaponTypeLabel, isAsk));
					break;

				// Two keys with the same direction: the final order is by the hp property, and
				// HpRate can only affect rows tied on hp.
				case SortKind.HpRate:
					Execute(ClientSort(hpRateLabel,isAsk,hpLabel,isAsk));
					break;

				case SortKind.RepairHpRate:
					Execute(ClientSort(hpRateLabel,isAsk));
					break;

				case SortKind.Lp:
					Execute(UserWeaponSort(lpLabel,isAsk));
					break;

				case SortKind.LpRate:
					Execute(ClientSort(lpRateLabel,isAsk));
					break;

				case SortKind.Mature:
					Execute(UserWeaponSort(matureLabel,isAsk));
					break;
			}
		}

		/// <summary>
		/// Yields weapon_id values, not userWeapon ids, ascending by weapon_id; several user
		/// weapons of the same weapon give repeated values.
		/// </summary>
		public IEnumerable<int> WeaponIdSort()
		{
			return weapons
				.OrderBy(n => GetUserWeaponObject(n, "weapon_id"))
				.Select(n => n.Value.userWeapon.weapon_id);
		}

		/// <summary>
		/// The result is lazy: the reflection lookups run when the caller enumerates it, as Execute
		/// does once with ToArray.
		/// </summary>
		IEnumerable<int> ClientSort(string sortLabel, bool isAsk)
		{
			if (isAsk)
			{
				return weapons
					.OrderBy(n => GetPropertyValue(n, sortLabel))
					.Select(n => n.Value.userWeapon.id);
			}
			else
			{
				return weapons
					.OrderByDescending(n => GetPropertyValue(n, sortLabel))
					.Select(n => n.Value.userWeapon.id);
			}
		}

		/// <summary>
		/// The second OrderBy decides the final order and is stable, so sortLabel can only affect
		/// rows tied on sortLabel2, through the order the intermediate dictionary enumerates them.
		/// E.g. rows with hp 5, 5 and 3, both ascending: the hp 3 row comes first whatever its
		/// HpRate.
		/// </summary>
		IEnumerable<int> ClientSort(string sortLabel, bool isAsk, string sortLabel2, bool isAsk2)
		{
			if(isAsk && isAsk2)
			{
				return weapons
						.OrderBy(n => GetPropertyValue(n, sortLabel))
						.ToDictionary(m => m.Key, m => m.Value)
						.OrderBy(n => GetPropertyValue(n, sortLabel2))
						.Select(n => n.Value.userWeapon.id);
			}

			if(isAsk && !isAsk2)
			{
				return weapons
						.OrderBy(n => GetPropertyValue(n, sortLabel))
						.ToDictionary(m => m.Key, m => m.Value)
						.OrderByDescending(n => GetPropertyValue(n, sortLabel2))
						.Select(n => n.Value.userWeapon.id);
			}

			if(!isAsk && isAsk2)
			{
				return weapons
					.OrderByDescending(n => GetPropertyValue(n, sortLabel))
					.ToDictionary(m => m.Key, m => m.Value)
					.OrderBy(n => GetPropertyValue(n, sortLabel2))
					.Select(n => n.Value.userWeapon.id);
			}

			return weapons
					.OrderByDescending(n => GetPropertyValue(n, sortLabel))
					.ToDictionary(m => m.Key, m => m.Value)
					.OrderByDescending(n => GetPropertyValue(n, sortLabel2))
					.Select(n => n.Value.userWeapon.id);
		}

		/// <summary>
		/// Keys come from fields of the userWeapon object, such as level or attack; the boxed
		/// values are compared with the default comparer, so the field type must be comparable.
		/// </summary>
		IEnumerable<int> UserWeaponSort(string sortLabel, bool isAsk)
		{
			if (isAsk)
			{
				return weapons
					.OrderBy(n => GetUserWeaponObject(n, sortLabel))
					.Select(n => n.Value.userWeapon.id);
			}
			else
			{
				return weapons
					.OrderByDescending(n => GetUserWeaponObject(n, sortLabel))
					.Select(n => n.Value.userWeapon.id);
			}
		}

		/// <summary>
		/// Same as UserWeaponSort but one step deeper, reading the field from userWeapon.weapon.
		/// </summary>
		IEnumerable<int> MasterSort(string sortLabel, bool isAsk)
		{
			if (isAsk)
			{
				return weapons
					.OrderBy(n => GetMasterObject(n, sortLabel))
					.Select(n => n.Value.userWeapon.id);
			}
			else
			{
				return weapons
					.OrderByDescending(n => GetMasterObject(n, sortLabel))
					.Select(n => n.Value.userWeapon.id);
			}
		}

		/// <summary>
		/// Dictionary counterparts of the sorts above: the sorted pairs are copied into a new
		/// dictionary, and callers read the order by enumerating it. Keys are already unique, so
		/// ToDictionary cannot meet a duplicate key.
		/// </summary>
		Dictionary<int, ClientWeapon> MasterSortObject(string sortLabel, bool isAsk)
		{
			if(isAsk)
			{
				return weapons
						.OrderBy(n => GetMasterObject(n, sortLabel))
						.ToDictionary(m => m.Key, m => m.Value);
			}

			return weapons
					.OrderByDescending(n => GetMasterObject(n, sortLabel))
					.ToDictionary(m => m.Key, m => m.Value);
		}

		Dictionary<int, ClientWeapon> UserWeaponSortObject(string sortLabel, bool isAsk)
		{
			if (isAsk)
			{
				return weapons
						.OrderBy(n => GetUserWeaponObject(n, sortLabel))
						.ToDictionary(m => m.Key, m => m.Value);
			}

			return weapons
					.OrderByDescending(n => GetUserWeaponObject(n, sortLabel))
					.ToDictionary(m => m.Key, m => m.Value);
		}

		Dictionary<int, ClientWeapon> ClientSortObject(string sortLabel, bool isAsk)
		{
			if (isAsk)
			{
				return weapons
						.OrderBy(n => GetPropertyValue(n, sortLabel))
						.ToDictionary(m => m.Key, m => m.Value);
			}

			return weapons
					.OrderByDescending(n => GetPropertyValue(n, sortLabel))
					.ToDictionary(m => m.Key, m => m.Value);
		}

		/// <summary>
		/// Returns the reordered dictionary without touching the rows. Here HpRate sorts on the
		/// HpRate property alone, unlike Sort; any kind without a case, such as Fav, falls through
		/// to null.
		/// </summary>
		public Dictionary<int, ClientWeapon> SortDict(SortKind sortKind, bool isAsk)
		{
			switch (sortKind)
			{
				case SortKind.Element:
						return MasterSortObject(elementLabel, isAsk);

					case SortKind.Level:
						return UserWeaponSortObject(levelLabel, isAsk);

					case SortKind.MaxHp:
						return UserWeaponSortObject(maxHpLabel, isAsk);

					case SortKind.MaxLp:
						return UserWeaponSortObject(maxLpLabel, isAsk);

					case SortKind.Attack:
						return UserWeaponSortObject(attackLabel, isAsk);

					case SortKind.Defense:
						return UserWeaponSortObject(defenseLabel, isAsk);

					case SortKind.Heal:
						return UserWeaponSortObject(healLabel, isAsk);

					case SortKind.Rarity:
						return MasterSortObject(rarityLabel, isAsk);

					case SortKind.Memory:
						return UserWeaponSortObject(memoryLabel, isAsk);

					case SortKind.WeaponType:
						return MasterSortObject(weaponTypeLabel, isAsk);

					case SortKind.HpRate:
						return ClientSortObject(hpRateLabel,isAsk);

					case SortKind.LpRate:
						return ClientSortObject(lpRateLabel,isAsk);

					case SortKind.Lp:
						return UserWeaponSortObject(lpLabel,isAsk);

					case SortKind.Mature:
						return UserWeaponSortObject(matureLabel,isAsk);

					case SortKind.RepairHpRate:
						return ClientSortObject(hpRateLabel,isAsk);
			}

			return null;
		}

		/// <summary>
		/// One-key property sort, reached from SortDict(SortType) in its default branch.
		/// </summary>
		Dictionary<int, ClientWeapon> ClientSortDict(string sortLabel, bool isAsk)
		{
			if (isAsk)
			{
				return weapons
						.OrderBy(n => GetPropertyValue(n, sortLabel))
						.ToDictionary(m => m.Key, m => m.Value);
			}

			return weapons
					.OrderByDescending(n => GetPropertyValue(n, sortLabel))
					.ToDictionary(m => m.Key, m => m.Value);
		}

		/// <summary>
		/// Same ordering rule as the two-key ClientSort, with the final order kept as the new
		/// dictionary's enumeration order.
		/// </summary>
		Dictionary<int, ClientWeapon> ClientSortDict(string sortLabel, string sortLabel2, bool isAsk, bool isAsk2)
		{
			if (isAsk && isAsk2)
			{
				return weapons
						.OrderBy(n => GetPropertyValue(n, sortLabel))
						.ToDictionary(m => m.Key, m => m.Value)
						.OrderBy(n => GetPropertyValue(n, sortLabel2))
						.ToDictionary(m => m.Key, m => m.Value);
			}

			if (isAsk && !isAsk2)
			{
				return weapons
						.OrderBy(n => GetPropertyValue(n, sortLabel))
						.ToDictionary(m => m.Key, m => m.Value)
						.OrderByDescending(n => GetPropertyValue(n, sortLabel2))
						.ToDictionary(m => m.Key, m => m.Value);
			}

			if (!isAsk && isAsk2)
			{
				return weapons
						.OrderByDescending(n => GetPropertyValue(n, sortLabel))
						.ToDictionary(m => m.Key, m => m.Value)
						.OrderBy(n => GetPropertyValue(n, sortLabel2))
						.ToDictionary(m => m.Key, m => m.Value);
			}

			return weapons
					.OrderByDescending(n => GetPropertyValue(n, sortLabel))
					.ToDictionary(m => m.Key, m => m.Value)
					.OrderByDescending(n => GetPropertyValue(n, sortLabel2))
					.ToDictionary(m => m.Key, m => m.Value);
		}

		Dictionary<int, ClientWeapon> UserWeaponSortDict(string sortLabel, bool isAsk)
		{
			if (isAsk)
			{
				return weapons
						.OrderBy(n => GetUserWeaponObject(n, sortLabel))
						.ToDictionary(m => m.Key, m => m.Value);
			}

			return weapons
					.OrderByDescending(n => GetUserWeaponObject(n, sortLabel))
					.ToDictionary(m => m.Key, m => m.Value);
		}

		Dictionary<int, ClientWeapon> MasterSortDict(string sortLabel, bool isAsk)
		{
			if (isAsk)
			{
				return weapons
						.OrderBy(n => GetMasterObject(n, sortLabel))
						.ToDictionary(m => m.Key, m => m.Value);
			}

			return weapons
					.OrderByDescending(n => GetMasterObject(n, sortLabel))
					.ToDictionary(m => m.Key, m => m.Value);
		}

		/// <summary>
		/// Reads ClientWeapon.userWeapon, then the named field on it.
		/// </summary>
		object GetUserWeaponObject(KeyValuePair<int, ClientWeapon> obj, string label)
		{
			var tmp = GetFieldValue(obj, userWeaponLabel);
			return GetObject(tmp, label);
		}

		/// <summary>
		/// Walks ClientWeapon.userWeapon.weapon and reads the named field; a null userWeapon or
		/// weapon makes GetObject throw NullReferenceException.
		/// </summary>
		object GetMasterObject(KeyValuePair<int, ClientWeapon> obj, string label)
		{
			var tmp = GetFieldValue(obj, userWeaponLabel);
			var tmp2 = GetObject(tmp, weaponLabel);
			return GetObject(tmp2, label);
		}

		/// <summary>
		/// GetField and GetProperty given only a name find public members; an unknown or non-public
		/// name returns null, and the GetValue call then throws NullReferenceException.
		/// </summary>
		object GetFieldValue(KeyValuePair<int, ClientWeapon> obj, string label)
		{
			return obj.Value.GetType().GetField(label).GetValue(obj.Value);
		}

		object GetPropertyValue(KeyValuePair<int, ClientWeapon> obj, string label)
		{
			return obj.Value.GetType().GetProperty(label).GetValue(obj.Value, null);
		}

		object GetObject(object value, string label)
		{
			return value.GetType().GetField(label).GetValue(value);
		}

		/// <summary>
		/// Applies an order of userWeapon ids to the rows by renaming each row to its zero-based
		/// rank and letting the container sort by those names.
		/// </summary>
		void Execute(IEnumerable<int> tmpList)
		{
			int[] ids = tmpList.ToArray();

			// E.g. ids [7, 3, 9] rename parentList[7] to "0", parentList[3] to "1" and
			// parentList[9] to "2"; every id must be a key of parentList or the lookup throws
			// KeyNotFoundException.
			foreach (var n in ids.Select((v, i) => new { v, i }))
			{
				parentList[n.v].name = n.i.ToString();
			}

			if (table != null)
			{
				// Numeric custom sorting is switched on only for this reposition by the new row
				// names, then reset to None; "10" sorts after "2".
				table.onCustomSort = SortByNumericName;
				table.sorting = UITable.Sorting.Custom;
				table.Reposition();
				table.sorting = UITable.Sorting.None;
				table.onCustomSort = null;
			}
			else if (grid != null)
			{
				grid.onCustomSort = (a, b) => SortByNumericName(a, b);
				// The iterator is stepped by hand rather than started as a Unity coroutine: the
				// first MoveNext yields the WaitForSeconds object without waiting, and the second
				// sets repositionNow, so the request is made before Execute returns.
				IEnumerator reposition = Reposition();
				while (reposition.MoveNext())
				{
				}
			}
		}

		IEnumerator Reposition()
		{
			yield return new WaitForSeconds(0.1f);
			grid.repositionNow = true;
		}

		/// <summary>
		/// Compares rows by their names as decimals when both parse. If either fails, it falls back
		/// to culture-sensitive string.Compare, so "3" against "abc" is a text comparison.
		/// </summary>
		public static int SortByNumericName(Transform a, Transform b)
		{
			decimal valueA, valueB;

			if (decimal.TryParse(a.name, out valueA) && decimal.TryParse(b.name, out valueB))
			{
				return valueA.CompareTo(valueB);
			}

			return string.Compare(a.name, b.name);
		}
	}
}
