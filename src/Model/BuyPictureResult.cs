using System;

namespace Model
{
	/// <summary>
	/// Picture purchase response with the ruby amount and the acquired UserWeapon.
	/// </summary>
	[Serializable]
	public class BuyPictureResult : ApiResponse
	{
		public int ruby_amount;
		public UserWeapon user_weapon;
	}
}
