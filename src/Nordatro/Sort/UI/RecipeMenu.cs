/*
 * Drives the recipe sort panel with the same flow as the materia panel. Setup copies the caller's
 * sort, the handlers edit only that copy, and Refresh redraws every button after each change.
 * Element and type buttons toggle set membership, a None value clears its set, and the order
 * buttons pick one order. OnClose records the reverse flag and sends the copy through onClose;
 * OnCancel sends null.
 */
using UnityEngine;
using System;

namespace Nordatro.Sort.UI
{
	public class RecipeMenu : MonoBehaviour
	{
		public Action<RecipeSort> onClose;

        [SerializeField] private SelectRecipe recipeAll = default;
        [SerializeField] private SelectElement elementAll = default;
        [SerializeField] private SelectRecipe[] selectRecipes = default;
        [SerializeField] private SelectElement[] selectElements = default;
        [SerializeField] private SortRecipe[] sortRecipes = default;
        [SerializeField] private SwitchCondition sortCondition = default;

        private RecipeSort recipeSort = new RecipeSort();

		public void Setup(RecipeSort sort)
		{
            recipeSort = sort.Copy();
			Refresh();
		}

		/// <summary>
		/// Pressing a None type clears all type filters; pressing any other type adds it if absent
		/// or removes it if present.
		/// </summary>
		public void OnType(SelectRecipe order)
		{
			if (order.type == MateriaType.None)
			{
                recipeSort.types.Clear();
			}
			else
			{
				if (recipeSort.types.Contains(order.type))
					recipeSort.types.Remove(order.type);
				else
                    recipeSort.types.Add(order.type);
			}
			Refresh();
		}

		public void OnElement(SelectElement order)
		{
			// None empties the element set; any other element is toggled, so pressing the same one
			// twice restores the prior state.
			if (order.element == ElementType.None) 
			{
                recipeSort.elements.Clear();
			}
			else
			{
				if (recipeSort.elements.Contains(order.element))
					recipeSort.elements.Remove(order.element);
				else
                    recipeSort.elements.Add(order.element);
			}
			Refresh();
		}

		public void OnMateria(SortRecipe order)
		{
            // Only one order is active at a time; the chosen button's order replaces the previous
            // one.
            recipeSort.order = order.order;
			Refresh();
		}

		public void OnCondition()
		{
            // Steps the condition All to Yes to No and back to All.
            recipeSort.condition = recipeSort.condition.Next();
			Refresh();
		}

        public void Refresh()
        {
            elementAll.SetPress(recipeSort.elements.Count == 0);
            foreach (SelectElement element in selectElements)
                element.SetPress(recipeSort.elements.Contains(element.element));
            // The all button lights when no type is chosen, mirroring the empty-set meaning used
            // in OnType.
            recipeAll.SetPress(recipeSort.types.Count == 0);
            foreach (SelectRecipe recipe in selectRecipes)
                recipe.SetPress(recipeSort.types.Contains(recipe.type));
            foreach (SortRecipe recipe in sortRecipes)
                recipe.SetPress(recipeSort.order == recipe.order);
            sortCondition.SetCondition(recipeSort.condition);
        }

		public void OnClose(bool reverse)
		{
            recipeSort.reverse = reverse;
			onClose?.Invoke(recipeSort);
		}

		public void OnCancel()
		{
			// Null tells the listener that the panel was dismissed without a change.
			onClose?.Invoke(null);
		}
	}
}
