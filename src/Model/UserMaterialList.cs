/*
 * Serializable ApiResponse subclass with a max_quantity and an array of UserMaterial entries.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class UserMaterialList : ApiResponse
	{
		public int max_quantity;

		public UserMaterial[] user_materials;
	}
}
