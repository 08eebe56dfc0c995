/*
 * Confirmation dialog for crushing the selected materias into items. Show fills a pooled row of
 * materia icons from the manager's selection and a pooled row of item icons from the confirm
 * result. It also builds a text list of the items for a separate popup. Submit is enabled only
 * when both the user's approval and the result's can_crush flag allow it, and high-rarity
 * selections start unapproved. Close passes the answer once, and the dialog hides after its Hide
 * animation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Global.UI;

namespace Materia.UI
{
	public class GrindConfirm: MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private RectTransform materiaBase;
		[SerializeField] private RectTransform itemBase;
		[SerializeField] private GameObject alertObject;
		[SerializeField] private Image checkBox;
		[SerializeField] private ButtonEvent submitButton;
		[SerializeField] private Material grayscale;
		[SerializeField] private Sprite[] checkSprites;
		[SerializeField] private List<GrindMateriaIcon> materiaIcons;
		[SerializeField] private List<GrindItemIcon> itemIcons;

		private bool approval;
		/// <summary>
		/// This is copied from the confirm result, and SubmitEnable ANDs it in, so approval alone
		/// cannot enable submit.
		/// </summary>
		private bool canCrush;
		private Action<bool> onClose;
		private AnimatorStateInfo info;
		private StringBuilder itemList = new StringBuilder();

		private void Update() {
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1f <= info.normalizedTime) {
				SetActive(false);
			}
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Show(Model.MaterialCrushConfirmResult result, Action<bool> close)
		{
			SetActive(true);
			onClose = close;
			// This must be set before the SetApproval calls below, which read it through
			// SubmitEnable.
			canCrush = result.can_crush;
			foreach (var ico in materiaIcons) {
				ico.SetActive(false);
			}
			foreach (var ico in itemIcons) {
				ico.SetActive(false);
			}
			List<int> selectIds = MateriaManager.Data.SelectUserMateriaIds;
			bool alert = false;
			GrindMateriaIcon icon;
			for (int i = 0; i < selectIds.Count; i++) {
				if (materiaIcons.Count <= i) {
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
				// Any selected materia of rarity 3 or more means the user must tick the checkbox
				// before submitting.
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
			// The StringBuilder is reused, so the text from the previous Show is cleared here.
			itemList.Length = 0;
			GrindItemIcon itemIcon;
			for (int i = 0; i < result.item_quantities.Length; i++) {
				if (itemIcons.Count <= i) {
					// The item pool grows by cloning index 0 under itemBase, so at least one
					// serialized item icon is required.
					itemIcon = Instantiate<GrindItemIcon>(itemIcons[0]);
					itemIcons.Add(itemIcon);
					var rect = itemIcon.transform;
					rect.SetParent(itemBase);
					rect.localPosition = Vector3.zero;
					rect.localScale = Vector3.one;
				}
				else {
					itemIcon = itemIcons[i];
				}
				Model.ItemQuantity item = result.item_quantities[i];
				itemIcon.SetActive(true);
				itemIcon.Setup(item.item_id, item.quantity);
				// Each line reads name×quantity; for example, an item named Ore with quantity 5
				// adds the line Ore×5.
				itemList.Append(item.item_name);
				itemList.Append("×");
				itemList.Append(item.quantity);
				itemList.Append("\n");
			}
		}

		private void SetApproval(bool value)
		{
			approval = value;
			if (approval) {
				checkBox.sprite = checkSprites[1];
				SubmitEnable(true);
			}
			else {
				checkBox.sprite = checkSprites[0];
				SubmitEnable(false);
			}
		}

		private void SubmitEnable(bool value)
		{
			// For example, if approved but can_crush is false, value becomes false and the button
			// stays taboo and gray.
			value &= canCrush;
			submitButton.SetTaboo(!value);
			submitButton.SetMaterial(value ? null : grayscale);
		}

		public void SwitchCheck() {
			SetApproval(!approval);
		}

		public void OnItemList() {
			// Shows the text built during the last Show.
			MateriaManager.Front.GrindItemList.Show(itemList.ToString());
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
