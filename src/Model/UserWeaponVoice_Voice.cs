/*
 * Serializable record of a weapon voice id and its locked flag.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class UserWeaponVoice_Voice
	{
		public int weapon_voice_id;

		public bool locked;
	}
}
