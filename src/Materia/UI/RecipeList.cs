/*
 * Recipe list screen backed by a ReuseScroll whose rows read MateriaManager.Data.SortRecipeIds.
 * Setup rebuilds the sorted id array and the scroll, while Refresh only redraws unless the count
 * changed. SortMenu opens the front RecipeSort panel, and SortClose stores the new sort, persists
 * its order and rebuilds.
 */
using UnityEngine;

namespace Materia.UI {
	public class RecipeList : MonoBehaviour {
		[SerializeField] Nordatro.ReuseScroll reuseScroll;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}
		public void Setup() {
			int[] sort = MateriaManager.Data.CreateSortRecipes();

			reuseScroll.InitPanel();
			reuseScroll.Setup(sort.Length);
		}

		public void Refresh() {
			int[] sort = MateriaManager.Data.SortRecipeIds;
			// A changed length needs Reset so the scroll recreates its rows; with the same length,
			// redrawing the existing rows is enough.
			if (reuseScroll.ListCount != sort.Length) {
				reuseScroll.Reset(sort.Length);
			}
			else {
				reuseScroll.Refresh();
			}
		}
		public void SortMenu() {
			Nordatro.Sort.RecipeSort sort = MateriaManager.Data.RecipeSort;
			MateriaManager.Front.RecipeSort.Show(sort, SortClose);
		}
		void SortClose(Nordatro.Sort.RecipeSort sort) {
			// A null sort means the menu closed without a choice, so the current order stays.
			if (sort == null) {
				return;
			}
			MateriaManager.Data.RecipeSort = sort;
			Nordatro.GameData.MateriaRecipeOrder = sort.order;
			Setup();
		}
	}
}
