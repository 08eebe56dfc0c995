/*
 * Serializable ApiResponse subclass holding a single diamond amount.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class WeaponVoiceUnlockResult : ApiResponse
	{
		public int diamond_amount;
	}
}
