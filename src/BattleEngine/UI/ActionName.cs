/*
 * Shows an action name label and restarts the Animator's "Show" state from its first frame on
 * every call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class ActionName : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] Text labelText;

		public void SetActive(bool value) { gameObject.SetActive(value); }

		public void Show(string text)
		{
			this.animator.Play("Show", 0, 0f);
			this.labelText.text = text;
		}
	}
}
