/*
 * Serializable recipe: id, materia id, owned quantity, is_new flag and the item contents it needs.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialRecipe
	{
		public int id;

		public int material_id;

		public int user_owned_quantity;

		public bool is_new;

		public MaterialRecipeContent[] material_recipe_contents;
	}
}
