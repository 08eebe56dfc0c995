/*
 * A message popup with either Yes/No buttons or a single OK button, chosen by which Show overload
 * is called. Each Show stores one callback and clears the other, so Close invokes only the
 * callback from the latest Show. Close sets the animator's IsClose flag and ignores further calls
 * while it is set, and Update deactivates the object once the Hide state has finished.
 */
namespace WeaponStatus.UI
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class PopupMessage : MonoBehaviour
    {
        [SerializeField] Animator animator = null;
        [SerializeField] Text titleText = null;
        [SerializeField] Text messageText = null;
        [SerializeField] GameObject yesButton = null;
        [SerializeField] GameObject noButton = null;
        [SerializeField] GameObject okButton = null;
        Action<bool> selectAction;
        Action submitAction;
        AnimatorStateInfo info;
        
        void Update()
        {
            // normalizedTime reaching 1 means the Hide clip has played through once.
            info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Hide") && (1.0f <= info.normalizedTime)) {
                SetActive(false);
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(string title, string message, Action<bool> onClose)
        {
            SetActive(true);
            selectAction = onClose;
            submitAction = null;
            titleText.text = title;
            messageText.text = message;
            yesButton.SetActive(true);
            noButton.SetActive(true);
            okButton.SetActive(false);
        }

        public void Show(string title, string message, Action onClose)
        {
            SetActive(true);
            submitAction = onClose;
            selectAction = null;
            titleText.text = title;
            messageText.text = message;
            yesButton.SetActive(false);
            noButton.SetActive(false);
            okButton.SetActive(true);
        }

        public void Close(bool yes)
        {
            if (animator.GetBool("IsClose") == false) {
                animator.SetBool("IsClose", true);
                if (selectAction != null) {
                    // The OK overload's callback takes no argument, so the yes flag only reaches
                    // Yes/No callers.
                    selectAction(yes);
                }
                if (submitAction != null) {
                    submitAction();
                }
            }
        }

    }

}
