/*
 * Serializable record of a weapon base id, a count and a needed_diamond amount.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class LockedVoiceCount
	{
		public int weapon_base_id;

		public int count;

		public int needed_diamond;
	}
}
