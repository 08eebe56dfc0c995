/*
 * Serializable pair of a voice id and a name.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class WeaponVoice
	{
		public int id;

		public string name;
	}
}
