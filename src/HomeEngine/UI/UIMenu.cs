/*
 * A menu bar with a path label; the animator's IsShow flag drives its show and hide.
 */
namespace HomeEngine.UI {
	using UnityEngine;
	using UnityEngine.UI;

	public class UIMenu : MonoBehaviour {
		[SerializeField] private Animator animator = null;
		[SerializeField] private Text pathLabel = null;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void SetPath(string text) {
			pathLabel.text = text;
		}

		public void ShowEnable(bool value) {
			animator.SetBool("IsShow", value);
		}
	}
}
