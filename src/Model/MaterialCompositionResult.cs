/*
 * Serializable ApiResponse subclass holding four currency amounts and the resulting UserMaterial.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialCompositionResult : ApiResponse
	{
		public int ruby_amount;

		public int emerald_amount;

		public int medal_amount;

		public int diamond_amount;

		public UserMaterial user_material;
	}
}
