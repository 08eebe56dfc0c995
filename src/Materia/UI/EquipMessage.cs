/*
 * Popup that shows a materia icon with a title and message and reports the chosen answer through a
 * callback. It deactivates itself once its Hide animation has finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Materia.UI
{
	public class EquipMessage: MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private Image materiaIcon;
		[SerializeField] private Text title;
		[SerializeField] private Text message;

		private Action<bool> onClose;
		private AnimatorStateInfo info;
		private int iconId;

		private void Update()
		{
			// A disabled icon means Show found no sprite yet, so the asset cache is asked again
			// each frame until one arrives.
			if (!materiaIcon.enabled) {
				materiaIcon.sprite = MateriaManager.Asset.GetMateriaIcon(iconId);
				if (materiaIcon.sprite != null) {
					materiaIcon.enabled = true;
					materiaIcon.SetNativeSize();
				}
			}
			info = animator.GetCurrentAnimatorStateInfo(0);
			// normalizedTime reaches 1 at the end of the Hide clip, so the object is turned off
			// only after the close animation has played.
			if (info.IsName("Hide") && 1f <= info.normalizedTime) {
				SetActive(false);
			}
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Show(Model.Material materia, string title, string message, Action<bool> onClose)
		{
			SetActive(true);
			this.onClose = onClose;
			this.title.text = title;
			this.message.text = message;
			iconId = materia.id;
			MateriaManager.Asset.LoadMateriaIconEnqueue(iconId);
			materiaIcon.sprite = MateriaManager.Asset.GetMateriaIcon(iconId);
			if (materiaIcon.sprite != null) {
				materiaIcon.enabled = true;
				materiaIcon.SetNativeSize();
			} else {
				materiaIcon.enabled = false;
			}
		}

		public void Close(bool yes)
		{
			// The IsClose flag means only the first Close call starts the animation and invokes
			// onClose; later calls do nothing.
			if (!animator.GetBool("IsClose")) {
				animator.SetBool("IsClose", true);
				if (onClose != null) {
					onClose(yes);
				}
			}
		}
	}
}
