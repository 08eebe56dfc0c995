/*
 * Serializable ApiResponse subclass with a diamond amount, a popup message, user materials, a
 * gacha animation and gacha bonuses.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialGachaResult : ApiResponse
	{
		public int diamond_amount;

		public string popup_message;

		public UserMaterial[] user_materials;

		public GachaAnimation gacha_animation;

		public GachaBonus[] gacha_bonuses;
	}
}
