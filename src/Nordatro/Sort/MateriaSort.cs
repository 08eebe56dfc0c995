/*
 * Holds materia filter and sort choices: element and type sets, a condition, an order and a
 * reverse flag; an empty set lights the menu's all button.
 */
using System.Collections.Generic;

namespace Nordatro.Sort
{
	public class MateriaSort
	{
		public enum Order
		{
			Effect,
			Karat,
			Level,
			Rarity,
			Weight,
			Get,
			Quantity,
		}

		public HashSet<ElementType> elements = new HashSet<ElementType>();
		public HashSet<MateriaType> types = new HashSet<MateriaType>();
		public MateriaCondition condition;
		public Order order;
		public bool reverse = true;

		public void Clear()
		{
			elements.Clear();
			types.Clear();
			condition = MateriaCondition.All;
			order = Order.Effect;
			reverse = true;
		}

		/// <summary>
		/// Each set is refilled entry by entry, so the copy and the source never share a HashSet.
		/// </summary>
		public MateriaSort Copy()
		{
			MateriaSort result = new MateriaSort();
			foreach (ElementType element in elements)
				result.elements.Add(element);
			foreach (MateriaType type in types)
				result.types.Add(type);
			result.condition = condition;
			result.order = order;
			return result;
		}

	}
}
