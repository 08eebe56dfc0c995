/*
 * Confirmation dialog for fusing the currently selected materias. Show displays one icon per
 * selected id, growing the icon pool by cloning its first entry. If any selected materia has
 * rarity 3 or more, the user must tick a checkbox before submitting. The approval state switches
 * the submit button between enabled and a grayscale, blocked look. Close passes the answer to the
 * caller, and the dialog hides once the Hide animation ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Global.UI;

namespace Materia.UI
{
	public class FusionConfirm: MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private RectTransform materiaBase;
		[SerializeField] private GameObject alertObject;
		[SerializeField] private Image checkBox;
		[SerializeField] private ButtonEvent submitButton;
		[SerializeField] private Material grayscale;
		[SerializeField] private Sprite[] checkSprites;
		[SerializeField] private List<GrindMateriaIcon> materiaIcons;

		private bool approval;
		private Action<bool> onClose;
		private AnimatorStateInfo info;

		private void Update() {
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1f <= info.normalizedTime) {
				SetActive(false);
			}
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Show(Action<bool> close)
		{
			onClose = close;
			SetActive(true);
			// The whole pool is hidden first so icons left over from a larger earlier selection do
			// not stay visible.
			foreach (var ico in materiaIcons) {
				ico.SetActive(false);
			}
			List<int> selectIds = MateriaManager.Data.SelectUserMateriaIds;
			bool alert = false;
			GrindMateriaIcon icon;
			for (int i = 0; i < selectIds.Count; i++) {
				if (materiaIcons.Count <= i) {
					// New icons are cloned from index 0, so the serialized list must hold at least
					// one icon.
					icon = Instantiate<GrindMateriaIcon>(materiaIcons[0]);
					materiaIcons.Add(icon);
					var rect = icon.transform;
					rect.SetParent(materiaBase);
					rect.localPosition = Vector3.zero;
					rect.localScale = Vector3.one;
				}
				else {
					icon = materiaIcons[i];
				}
				var uMateria = MateriaManager.Data.GetUserMaterial(selectIds[i]);
				// Any rarity of 3 or more sets alert. For example, rarities 1, 2 and 3 give alert
				// true, so approval starts unchecked.
				alert |= 3 <= uMateria.Material().rarity;
				icon.SetActive(true);
				icon.Setup(uMateria);
			}
			if (alert) {
				alertObject.SetActive(true);
				SetApproval(false);
			}
			else {
				alertObject.SetActive(false);
				SetApproval(true);
			}
		}

		private void SetApproval(bool value)
		{
			approval = value;
			if (approval) {
				// checkSprites[1] is the checked look and [0] the unchecked one; taboo plus the
				// grayscale material blocks the submit button.
				checkBox.sprite = checkSprites[1];
				submitButton.SetTaboo(false);
				submitButton.SetMaterial(null);
			}
			else {
				checkBox.sprite = checkSprites[0];
				submitButton.SetTaboo(true);
				submitButton.SetMaterial(grayscale);
			}
		}

		public void SwitchCheck() {
			SetApproval(!approval);
		}

		public void Close(bool yes)
		{
			if (!animator.GetBool("IsClose")) {
				animator.SetBool("IsClose", true);
				if (onClose != null) {
					onClose(yes);
				}
			}
		}
	}
}
