/*
 * Serializable pair of a weapon id and a count.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class VoteCount
	{
		public int weapon_id;

		public int count;
	}
}
