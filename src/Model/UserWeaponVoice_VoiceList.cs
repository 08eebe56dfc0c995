/*
 * Serializable record of a weapon id and its voices.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class UserWeaponVoice_VoiceList
	{
		public int weapon_id;

		public UserWeaponVoice_Voice[] voices;
	}
}
