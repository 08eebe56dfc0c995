/*
 * Shows the user policy prompt and closes it through its animators. OK asks the confirm animator
 * to close, No raises a warning over a black mask, and the warning's button asks the warning to
 * close. Update watches whichever animator is showing and tidies up once its Hide state has played
 * to the end.
 */
using UnityEngine;

namespace TitleEngine.UI
{
    public class UserPolicy : MonoBehaviour
    {
        [SerializeField]
        private GameObject receiver;

        [SerializeField]
        private GameObject blackMask;

        [SerializeField]
        private GameObject newMessage;

        [SerializeField]
        private GameObject updateMessage;

        [SerializeField]
        private Animator confirmAnim;

        [SerializeField]
        private Animator warningAnim;

        private AnimatorStateInfo info;

        public bool IsActive { get { return this.gameObject.activeSelf; } }

        public void SetActive(bool value, bool update = false)
        {
            this.gameObject.SetActive(value);
            
            this.receiver.SetActive(value);

            this.confirmAnim.gameObject.SetActive(value);

            // Exactly one message shows: the update text when update is true, otherwise the
            // new-user text.
            this.newMessage.SetActive(!update);
            this.updateMessage.SetActive(update);

            // The mask and the warning always start hidden, whatever value is.
            this.blackMask.SetActive(false);
            this.warningAnim.gameObject.SetActive(false);
        }

        private void Update()
        {
            // While the warning is up, only it is watched, so the confirm panel cannot close the
            // whole prompt until the warning has finished hiding.
            if (this.warningAnim.gameObject.activeSelf)
            {
                this.info = this.warningAnim.GetCurrentAnimatorStateInfo(0);
                if(this.info.IsName("Hide") && 1f <= this.info.normalizedTime)
                {
                    this.warningAnim.gameObject.SetActive(false);
                    this.blackMask.SetActive(false);
                }
            }
            else
            {
                this.info = this.confirmAnim.GetCurrentAnimatorStateInfo(0);
                if (this.info.IsName("Hide") && 1f <= this.info.normalizedTime)
                {
                    // Hides the whole prompt, which turns IsActive false.
                    this.SetActive(false);
                }
            }
        }

        public void UserPolicyButton()
        {
            Application.OpenURL(MakenConfig.Api.URL + "/help_categories/h_cate_130");
        }

        public void ConfirmOkButton()
        {
            this.confirmAnim.SetBool("IsClose", true);
        }

        public void ConfirmNoButton()
        {
            this.blackMask.SetActive(true);
            this.warningAnim.gameObject.SetActive(true);
        }

        public void WarningButton()
        {
            this.warningAnim.SetBool("IsClose", true);
        }
    }
}
