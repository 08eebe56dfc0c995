/*
 * Display part for one recipe row. It fills the name, description, owned count or new badge, and
 * rarity icon from a MaterialRecipe. It links drags to the parent scroll view and forwards presses
 * to the onClick delegate its owner assigns.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Model;
using Nordatro;

namespace Materia.UI {
	public class RecipeParts : MonoBehaviour {
		[SerializeField] Text materiaName;
		[SerializeField] Text description;
		[SerializeField] Text quantity;
		[SerializeField] Image rarityIcon;
		[SerializeField] GameObject newIcon;
		[SerializeField] UIDragScrollView dragView;
		public Action onClick;

		public void Setup(MaterialRecipe recipe) {
			Model.Material material = recipe.Material();

			materiaName.text = material.name;
			description.text = material.description;
			newIcon.SetActive(recipe.is_new);
			quantity.gameObject.SetActive(!recipe.is_new);
			quantity.text = recipe.user_owned_quantity.ToString();

			rarityIcon.sprite = Nordatro.UI.IconAtlas.MateriaRarity(material.rarity);
			rarityIcon.SetNativeSize();
		}
		public void SetScrollView(UIScrollView scrollView) {
			// Handing over the scroll view lets a drag that starts on this row scroll the list.
			dragView.scrollView = scrollView;
		}
		public void OnClickAction() {
			// A press with no handler assigned does nothing.
			if (onClick != null) {
				onClick();
			}
		}
	}
}
