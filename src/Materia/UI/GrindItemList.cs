/*
 * Popup showing a plain text list of items. Close only starts the close animation, and Update
 * deactivates the object once the Hide state has fully played.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Materia.UI
{
	public class GrindItemList: MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private Text uiText;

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

		public void Show(string itemText)
		{
			SetActive(true);
			uiText.text = itemText;
		}

		public void Close()
		{
			// Only the first call after the flag is cleared has any effect.
			if (!animator.GetBool("IsClose")) {
				animator.SetBool("IsClose", true);
			}
		}
	}
}
