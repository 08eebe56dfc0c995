/*
 * Holds recipe filter and sort choices in the same shape as the materia sort: element and type
 * sets, a condition, an order and a reverse flag.
 */
using System.Collections.Generic;

namespace Nordatro.Sort
{
	public class RecipeSort
	{
		public enum Order
		{
			Effect,
			Rarity,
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
		/// The sets are rebuilt entry by entry so edits to the copy never reach the source.
		/// </summary>
		public RecipeSort Copy()
		{
			RecipeSort result = new RecipeSort();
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
