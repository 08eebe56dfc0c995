/*
 * Pops up a message with a materia icon, title and body, and reports the user's yes/no answer
 * once. Show fills in the texts and requests the icon. Update keeps polling for the sprite and
 * deactivates the object once the animator's Hide state has played to its end.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace WeaponStatus.UI {
	public class EquipMessage : MonoBehaviour {
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Image materiaIcon;
		[SerializeField]
		private Text title;
		[SerializeField]
		private Text message;

		private Action<bool> onClose;

		private AnimatorStateInfo info;

		private int iconId;

		private void Update()
		{
			// The image's enabled flag doubles as "icon still loading".
			if (!materiaIcon.enabled)
			{
				materiaIcon.sprite = StatusManager.Asset.GetMateriaIcon (iconId);
				if (materiaIcon.sprite != null)
				{
					materiaIcon.enabled = true;
					materiaIcon.SetNativeSize();
				}
			}
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
			{
				SetActive (false);
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive (value);
		}

		public void Show(Model.Material materia,string title,string message,Action<bool> onClose)
		{
			SetActive (true);
			this.onClose = onClose;
			this.title.text = title;
			this.message.text = message;
			iconId = materia.id;
			StatusManager.Asset.LoadMateriaIconEnqueue(iconId);
			materiaIcon.enabled = false;
			materiaIcon.sprite = StatusManager.Asset.GetMateriaIcon (iconId);
			if (materiaIcon.sprite != null)
			{
				materiaIcon.enabled = true;
				materiaIcon.SetNativeSize();
			}
		}

		public void Close(bool yes)
		{
			// IsClose is checked before it is set, so onClose runs only for the first Close call.
			if (!animator.GetBool ("IsClose")) {
				animator.SetBool ("IsClose", true);
				if (onClose != null)
				{
					onClose(yes);
				}
			}
		}
	}
}
