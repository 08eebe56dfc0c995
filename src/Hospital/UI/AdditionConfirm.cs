/*
 * Popup for the dock purchase prompt. Show sets the text and stores a callback, and the Yes or No
 * button records the answer and sets the animator's IsClose flag. Update waits until the Hide
 * animation on layer 0 has played once through, then deactivates the object and calls the callback
 * with the answer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hospital.UI
{
    public class AdditionConfirm : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private Text message;

        private bool yes;
        private System.Action<bool> onSelect;
        private AnimatorStateInfo info;

        private void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);

            // normalizedTime reaches 1 when the Hide clip finishes its first pass.
            if (info.IsName("Hide") && 1 <= info.normalizedTime)
            {
                SetActive(false);

                if (onSelect != null)
                {
                    // The field is cleared before the call, so the callback fires once and a new
                    // Show made inside it keeps its own callback.
                    var action = onSelect;
                    onSelect = null;
                    action.Invoke(yes);
                }
            }
        }


        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(string text, System.Action<bool> onSelect)
        {
            SetActive(true);
            this.onSelect = onSelect;

            message.text = text;
        }

        public void NoBtn()
        {
            yes = false;
            animator.SetBool("IsClose", true);
        }

        public void YesBtn()
        {
            yes = true;
            animator.SetBool("IsClose", true);
        }
    }
}
