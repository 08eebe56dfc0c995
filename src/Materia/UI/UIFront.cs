/*
 * Holds the dialog and menu panels of the materia feature: the sort menus, slot selection, recipe
 * confirm and result, equip and popup messages, and the grind and fusion dialogs. Other code
 * reaches each panel through its read-only property; for example, RecipeList opens RecipeSort and
 * WeaponList opens WeaponSort through MateriaManager.Front. The panels manage their own
 * visibility, while SetActive switches the whole layer together with its own UI camera.
 */
using Nordatro;
using UnityEngine;
using Story.UI;

namespace Materia.UI
{
	public class UIFront : MonoBehaviour
	{
        [SerializeField] GameObject uiCamera;
		[SerializeField] MateriaSort materiaSort;
        [SerializeField] MateriaSlot materiaSlot;
        [SerializeField] WeaponSort weaponSort;
		[SerializeField] RecipeSort recipeSort;
		[SerializeField] RecipeCreation recipeCreation;
		[SerializeField] RecipeConfirm recipeConfirm;
		[SerializeField] EquipMessage equipMessage;
		[SerializeField] PopupMessage popupMessage;
        [SerializeField] GrindConfirm grindConfirm;
        [SerializeField] GrindItemList grindItemList;
		[SerializeField] GrindResult grindResult;
		[SerializeField] FusionConfirm fusionConfirm;
		[SerializeField] FusionResult fusionResult;

		public MateriaSort MateriaSort { get { return materiaSort; } }
        public MateriaSlot MateriaSlot { get { return materiaSlot; } }
        public WeaponSort WeaponSort { get { return weaponSort; } }
        public RecipeSort RecipeSort { get { return recipeSort; } }
		public RecipeCreation RecipeCreation { get { return recipeCreation; } }
		public RecipeConfirm RecipeConfirm { get { return recipeConfirm; } }
		public EquipMessage EquipMessage { get { return equipMessage; } }
		public PopupMessage PopupMessage { get { return popupMessage; } }
        public GrindConfirm GrindConfirm { get { return grindConfirm; } }
        public GrindItemList GrindItemList { get { return grindItemList; } }
		public GrindResult GrindResult { get { return grindResult; } }
		public FusionConfirm FusionConfirm { get { return fusionConfirm; } }
		public FusionResult FusionResult { get { return fusionResult; } }

        /// <summary>
        /// Toggles the camera with the layer, so hiding the layer also stops its camera.
        /// </summary>
        public void SetActive(bool value)
        {
            uiCamera.SetActive(value);
            this.gameObject.SetActive(value);
        }
    }
}
