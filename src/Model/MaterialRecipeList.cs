/*
 * Serializable ApiResponse subclass holding recipe and user item arrays.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialRecipeList : ApiResponse
	{
		public MaterialRecipe[] material_recipes;

		public UserItem[] user_items;
	}
}
