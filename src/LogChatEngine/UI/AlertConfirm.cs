/*
 * Popup for the alert message. Show activates it, OnButton sets IsClose once, and Update
 * deactivates the object when the Animator's Hide state has played to its end.
 */
using UnityEngine;

namespace LogChatEngine.UI {
    /// <summary>
    /// 警戒メッセージ.
    /// </summary>
    public class AlertConfirm : MonoBehaviour {

        [SerializeField]
		private Animator animator;

        private AnimatorStateInfo info;
        
        void Update() {
		
			info = animator.GetCurrentAnimatorStateInfo(0);
		
			if (info.IsName("Hide") && 1.0f <= info.normalizedTime) {
				SetActive(false);
			}
		}

		public void SetActive(bool value) {

			gameObject.SetActive(value);
		}

		public void Show() {

            SetActive(true);
        }

        public void OnButton() {

            // Only the first tap sets IsClose.
            if(!animator.GetBool("IsClose")) {

                animator.SetBool("IsClose", true);
            }
        }
    }
}
