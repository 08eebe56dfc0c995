using System;

namespace Model
{
	/// <summary>
	/// Evolution response returning the evolved UserWeapon.
	/// </summary>
	[Serializable]
	public class EvolutionResult : ApiResponse
	{
		public UserWeapon user_weapon;
	}
}
