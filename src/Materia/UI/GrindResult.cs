/*
 * Shows the items received from a crush, one pooled icon per entry in the result. The pool grows
 * by cloning its first icon under itemBase. Close starts the hide animation and calls the callback
 * once, and Update deactivates the panel after Hide finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Materia.UI
{
	public class GrindResult: MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private RectTransform itemBase;
		[SerializeField] private List<GrindItemIcon> itemIcons;

		private Action onClose;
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

		public void Show(Model.MaterialCrushResult result, Action close)
		{
			onClose = close;
			SetActive(true);
			// All pooled icons are hidden first so leftovers beyond the new item count stay
			// hidden.
			foreach (var ico in itemIcons) {
				ico.SetActive(false);
			}
			GrindItemIcon itemIcon;
			for (int i = 0; i < result.item_quantities.Length; i++) {
				if (itemIcons.Count <= i) {
					// New icons are cloned from index 0, so at least one serialized icon must
					// exist.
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
			}
		}

		public void Close()
		{
			if (!animator.GetBool("IsClose")) {
				animator.SetBool("IsClose", true);
				if (onClose != null) {
					onClose();
				}
			}
		}
	}
}
