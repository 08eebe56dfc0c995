/*
 * Shows or hides a UI element; activating it also clears the animator's isHide flag, which is only
 * written while the object is active.
 */
using UnityEngine;

namespace BattleEngine.UI {

	public class Lifestock : MonoBehaviour {
		
		[SerializeField] private Animator animator;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
			if ( value == true ) {
				SetHide(false);
			}
		}
		public void SetHide(bool value) {
			if ( gameObject.activeSelf == true ) {
				animator.SetBool("isHide", value);
			}
		}
	}
}
