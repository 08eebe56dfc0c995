/*
 * Serializable ApiResponse subclass wrapping per-weapon voice lists.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class UserWeaponVoice : ApiResponse
	{
		public UserWeaponVoice_VoiceList[] voice_lists;
	}
}
