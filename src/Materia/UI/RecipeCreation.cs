/*
 * Result panel for a created material. Show fills the icon, rarity, name, purity and weight from
 * the UserMaterial and shows or hides the new-record mark. Close runs the caller's callback once,
 * guarded by the IsClose animator flag, and Update deactivates the panel after the Hide state
 * finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Model;
using Nordatro;

namespace Materia.UI {
	public class RecipeCreation : MonoBehaviour {
		[SerializeField] Animator animator;
		[SerializeField] Image materiaIcon;
		[SerializeField] Image rarityIcon;
		[SerializeField] Text headerTitle;
		[SerializeField] Text materiaName;
		[SerializeField] Text materiaKarat;
		[SerializeField] Text materiaWeight;
		[SerializeField] GameObject newRecord;
		AnimatorStateInfo info;

		Action onClose;

		void Update() {
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1 <= info.normalizedTime) {
				SetActive (false);
			}
		}
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}
		public void Show(string title, UserMaterial uMateria, Action close) {
			SetActive(true);
			onClose = close;

			Model.Material material = uMateria.Material();
			// The icon is one shared creation sprite from the asset holder, not a per-material
			// image.
			materiaIcon.sprite = MateriaManager.Asset.CreationMateria;
			materiaIcon.SetNativeSize();

			rarityIcon.sprite = Nordatro.UI.IconAtlas.MateriaRarity(material.rarity);
			rarityIcon.SetNativeSize();

			headerTitle.text = title;
			materiaName.text = material.name;
			// Purity is shown with two decimals and weight with one, so a value of 18.5 appears as
			// "18.50" and "18.5".
			materiaKarat.text = uMateria.purity.ToString("F2");
			materiaWeight.text = uMateria.weight.ToString("F1");
			newRecord.SetActive(uMateria.new_weight_record);
		}
		public void Close() {
			if (!animator.GetBool("IsClose")) {
				animator.SetBool("IsClose", true);
				if (onClose != null) {
					onClose();
				}
			}
		}
	}
}
