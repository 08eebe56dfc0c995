/*
 * Holds the weapon list search settings: element and type sets (empty means no filter), sort
 * order, four status filters, an ownership filter and a reverse flag. Defaults are rank order,
 * reversed, with possess Off.
 */
using System.Collections.Generic;

namespace CollectionEngine
{
	public class WeaponSearch
	{
		public enum Order { ID = 0, Rank, Name, Get, Bust, Height }
		public enum Select { None = 0, On, Off }
		public HashSet<int> elements = new HashSet<int>();
		public HashSet<int> types = new HashSet<int>();
		public Order order = Order.Rank;
		public Select storage;
		public Select favorite;
		public Select equipment;
		public Select memory;
		public Select possess = Select.Off;
		public bool reverse = true;

		public WeaponSearch Copy()
		{
			var copy = new WeaponSearch();
			// The sets are copied element by element, so the copy's sets are independent of the
			// original.
			foreach (int element in elements) copy.elements.Add(element);
			foreach (int type in types) copy.types.Add(type);
			copy.order = order;
			copy.storage = storage;
			copy.favorite = favorite;
			copy.equipment = equipment;
			copy.memory = memory;
			copy.possess = possess;
			copy.reverse = reverse;
			return copy;
		}
	}
}
