/*
 * Top screen of the materia feature. Setup fills the character and mascot images from
 * MateriaManager.Asset, and each button handler sends one EventKey to MateriaManager.State. Hide
 * sets an animator flag, and Update deactivates the object once the Hide state has passed its end.
 */
using UnityEngine;
using UnityEngine.UI;
using Story;
using Model;
using Materia.Task;

namespace Materia.UI {
	public class MateriaTop : MonoBehaviour {
		[SerializeField] Animator animator;
		[SerializeField] RawImage charaImage;
		[SerializeField] RawImage mascotImage;
		AnimatorStateInfo info;

		public bool IsActive {
			get { return gameObject.activeSelf; }
		}
		void Update() {
			// Unlike the other panels, this polls every frame without checking a hide flag, and it
			// waits for normalizedTime to go strictly above 1.
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1 < info.normalizedTime) {
				SetActive(false);
			}
		}
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}
		public void Hide() {
			// A disabled or inactive animator is skipped, so Hide does nothing while the panel is
			// off.
			if (animator.isActiveAndEnabled) {
				animator.SetBool("isHide", true);
			}
		}
		public void Setup() {
			charaImage.texture = MateriaManager.Asset.CharacterTexture;
			// SetNativeSize resizes each image to its texture, so assets of different sizes show
			// unscaled.
			charaImage.SetNativeSize();

			mascotImage.texture = MateriaManager.Asset.MascotTexture;
			mascotImage.SetNativeSize();
		}
		public void OnEquip() {
			MateriaManager.State.SendEvent(EventKey.WeaponList);
		}
		public void OnFusion() {
			MateriaManager.State.SendEvent(EventKey.FusionList);
		}
		public void OnCreation() {
			MateriaManager.State.SendEvent(EventKey.RecipeList);
		}
		public void OnMaterias() {
			MateriaManager.State.SendEvent(EventKey.MateriaList);
		}
		public void OnGrind() {
			MateriaManager.State.SendEvent(EventKey.GrindList);
		}
        public void OnClear()
        {
            MateriaManager.State.SendEvent(EventKey.SlotClear);
        }
    }
}
