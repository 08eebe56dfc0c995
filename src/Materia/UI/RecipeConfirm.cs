/*
 * Confirmation dialog for making a material from a recipe. It shows the resulting material and
 * lists each ingredient with the needed and owned amounts. The submit button is marked taboo and
 * grayed when any ingredient falls short. Ingredient rows are a pooled list that grows by cloning
 * its first row and hides rows it does not need. The caller's Action<bool> gets the answer once on
 * Close, and Update deactivates the panel after the Hide animation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Model;
using Nordatro;

namespace Materia.UI {
	public class RecipeConfirm : MonoBehaviour {
		[SerializeField] Animator animator;
		[SerializeField] Text recipeText;
		[SerializeField] Text materiaName;
		[SerializeField] Text materiaQuantity;
		[SerializeField] Text description;
		[SerializeField] Image materiaRarity;
		[SerializeField] GameObject materiaNew;
		[SerializeField] Global.UI.ButtonEvent submitButton;
		[SerializeField] UnityEngine.Material grayscale;

		[SerializeField] RectTransform itemFlame;
		/// <summary>
		/// Row pool whose first entry is the template for clones, so it must hold at least one row
		/// whenever a recipe has ingredients.
		/// </summary>
		[SerializeField] List<ItemQuantity> items;
		AnimatorStateInfo info;

		Action<bool> onClose;

		void Update() {
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1 <= info.normalizedTime) {
				SetActive(false);
			}
		}
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}
		public void Show(MaterialRecipe recipe, Action<bool> close) {
			SetActive(true);
			onClose = close;

			Model.Material material = recipe.Material();

			materiaName.text = material.name;
			description.text = material.description;
			materiaNew.SetActive(recipe.is_new);
			// A new recipe shows the new badge in place of the owned count.
			materiaQuantity.gameObject.SetActive(!recipe.is_new);
			materiaQuantity.text = recipe.user_owned_quantity.ToString();
			materiaRarity.sprite = Nordatro.UI.IconAtlas.MateriaRarity(material.rarity);
			materiaRarity.SetNativeSize();

			string message = string.Empty;
			bool taboo = false;

			// Loops over the larger of pool size and ingredient count, so every needed row exists
			// and every extra row is hidden. For example, 3 pooled rows and 5 ingredients clone
			// two rows, while 5 rows and 2 ingredients hide rows 2 to 4.
			int count = Mathf.Max(items.Count, recipe.material_recipe_contents.Length);
			for (int i = 0; i < count; i++) {

				ItemQuantity item;
				if (items.Count <= i) {
					item = GameObject.Instantiate<ItemQuantity>(items[0]);
					items.Add(item);

					Transform rectTransform = item.transform;
					// New clones go under itemFlame with reset local position and scale, so the
					// layout places them from a neutral transform.
					rectTransform.SetParent(itemFlame);
					rectTransform.localPosition = Vector3.zero;
					rectTransform.localScale = Vector3.one;
				}
				else {
					item = items[i];
				}

				if (i < recipe.material_recipe_contents.Length) {
					MaterialRecipeContent contents = recipe.material_recipe_contents[i];
					UserItem uitem = MateriaManager.Data.GetUserItem(contents.item_id);
					// An ingredient the user has no UserItem for counts as 0 owned.
					int quantity = uitem == null ? 0 : uitem.quantity;

					Model.Item mitem = MasterData.GetItem(contents.item_id);
					message += string.Format("「{0}」×{1}個\n", mitem.name, contents.item_quantity);

					item.SetActive(true);
					item.Setup(contents.item_id, contents.item_quantity, quantity);
					// Once any ingredient is short, taboo becomes true and stays true; owning 2 of
					// a required 3 sets it.
					taboo |= quantity < contents.item_quantity;
				}
				else {
					item.SetActive(false);
				}
			}

			message += "から生成しますか？";
			recipeText.text = message;

			submitButton.SetTaboo(taboo);
			// A null material restores the button's default look when nothing is short.
			submitButton.SetMaterial(taboo ? grayscale : null);
		}
		public void Close(bool yes) {
			if (!animator.GetBool("IsClose")) {
				animator.SetBool("IsClose", true);
				if (onClose != null) {
					onClose(yes);
				}
			}
		}

	}
}
