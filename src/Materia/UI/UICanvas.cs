/*
 * Main canvas of the materia feature. It exposes the top screen, the lists, fusion and the menu to
 * other code through read-only properties, and it controls the background. SetActive toggles the
 * UI camera together with the canvas. SetBackground reads the background material and particle
 * sprite from MateriaManager.Asset, so those must be loaded first.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Note.UI;
using Materia.Task;

namespace Materia.UI {
	public class UICanvas : MonoBehaviour {
		[SerializeField] GameObject uiCamera;
		[SerializeField] RawImage background;
		[SerializeField] SpriteRenderer particle;
		[SerializeField] MateriaTop materiaTop;
		[SerializeField] MateriaList materiaList;
		[SerializeField] WeaponList weaponList;
		[SerializeField] RecipeList recipeList;
		[SerializeField] MateriaFusion materiaFusion;
		[SerializeField] UIMenu uiMenu;

		public MateriaTop MateriaTop { get { return materiaTop; } }
		public MateriaList MateriaList { get { return materiaList; } }
		public WeaponList WeaponList { get { return weaponList; } }
		public RecipeList RecipeList { get { return recipeList; } }
		public MateriaFusion MateriaFusion { get { return materiaFusion; } }
		public UIMenu Menu { get { return uiMenu; } }

		public void SetActive(bool value) {
			uiCamera.SetActive(value);
			this.gameObject.SetActive(value);
		}
		public void EnableBackground(bool value) {
			background.gameObject.SetActive(value);
		}
		public void SetBackground() {
			background.material = MateriaManager.Asset.BackgroundMaterial;
			// The texture comes from GetLuminanceTex on the just-assigned material, so the
			// material must be set before this line.
			background.texture = background.material.GetLuminanceTex();
			background.SetNativeSize();
			particle.sprite = MateriaManager.Asset.BackgroundParticle;
		}
	}
}
