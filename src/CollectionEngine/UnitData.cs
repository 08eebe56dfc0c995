/*
 * Represents one weapon list row: a fixed array of five base sets filled in order, with the rarity
 * given at creation.
 */
using UnityEngine;

namespace CollectionEngine
{
	public class UnitData
	{
		int index;
		public int Rarity { get; private set; }
		WeaponBaseSet[] array = new WeaponBaseSet[5];

		public UnitData(int rarity) { Rarity = rarity; }

		public WeaponBaseSet[] Weapons { get { return array; } }

		public bool Empty { get { return index == 0; } }

		public bool Limited { get { return index >= array.Length; } }

		/// <summary>
		/// Once five are held, returns false and stores nothing; slots never filled stay null.
		/// </summary>
		public bool Add(WeaponBaseSet weapon)
		{
			if (!Limited)
			{
				array[index] = weapon;
				index++;
				return true;
			}
			return false;
		}
	}
}
