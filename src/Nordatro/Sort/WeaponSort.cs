/*
 * Holds weapon list filters and ordering: rank, element and type sets, one of many sort orders,
 * two three-state switches, an equip flag and a reverse flag. Clear empties the sets and resets
 * the scalars, and Copy builds a new instance with its own sets.
 */
using System.Collections.Generic;

namespace Nordatro.Sort
{
	public class WeaponSort
	{
		public enum Order
		{
			Number,
			Element,
			Level,
			MaxLevel,
			WeaponType,
			Rank,
			Hp,
			MaxHP,
			LP,
			MaxLP,
			Attack,
			Hit,
			FullHit,
			Break,
			Defense,
			Memory,
			Karma,
			Get,
			Favorite,
			MP,
			MaxMP,
			BDLv,
			BDCost,
			Kana,
		}

		public HashSet<Rank> ranks = new HashSet<Rank>();
		public HashSet<ElementType> elements = new HashSet<ElementType>();
		public HashSet<WeaponType> types = new HashSet<WeaponType>();
		public Order order;
		/// <summary>
		/// skill and favorite are tri-state: None, On or Off, stepped in that order by the Switch
		/// Next extension.
		/// </summary>
		public Switch skill;
		public Switch favorite;
		public bool equip;
		public bool reverse = true;

		public void Clear()
		{
			ranks.Clear();
			elements.Clear();
			types.Clear();
			order = Order.Number;
			skill = Switch.None;
			favorite = Switch.None;
			equip = false;
			reverse = true;
		}

		/// <summary>
		/// Sets are rebuilt entry by entry so the returned sort can be edited without touching this
		/// one.
		/// </summary>
		public WeaponSort Copy()
		{
			WeaponSort result = new WeaponSort();
			foreach (Rank rank in ranks)
				result.ranks.Add(rank);
			foreach (ElementType element in elements)
				result.elements.Add(element);
			foreach (WeaponType type in types)
				result.types.Add(type);
			result.order = order;
			result.skill = skill;
			result.favorite = favorite;
			result.equip = equip;
			result.reverse = reverse;
			return result;
		}
	}

}
