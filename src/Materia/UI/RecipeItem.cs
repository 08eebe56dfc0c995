/*
 * One row of the recycled recipe scroll. UpdateItem maps the row index through SortRecipeIds to a
 * recipe id and fills RecipeParts with that recipe; a click stores the id in
 * MateriaManager.State.RecipeId.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;
using Nordatro;

namespace Materia.UI {
	public class RecipeItem : MonoBehaviour, IReuseItem {
		[SerializeField] RecipeParts parts;
		[SerializeField] UIScrollView scrollView;
		int id;

		public void UpdateItem(int count) {
			id = MateriaManager.Data.SortRecipeIds[count];
			MaterialRecipe recipe = MateriaManager.Data.GetRecipe(id);
			parts.Setup(recipe);
			parts.SetScrollView(scrollView);
			parts.onClick = ClickEvent;
		}

		void ClickEvent() {
			// Writes only while RecipeId is 0, so a tap made while another id is still set is
			// ignored.
			if (MateriaManager.State.RecipeId == 0) {
				MateriaManager.State.RecipeId = id;
			}
		}
	}
}
