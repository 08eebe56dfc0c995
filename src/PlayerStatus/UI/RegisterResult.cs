/*
 * Shows the account's user code and password after registration, with copy and mail actions. Setup
 * joins the code into comma-separated pieces and fills the message with the account's user name.
 * It keeps the code and password in fields for the buttons to use. As in RegisterConfirm, Update
 * deactivates the panel and its receiver once the Hide animation has finished.
 */
using Nordatro;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace PlayerStatus.UI
{
    /// <summary>
    /// アカウント情報
    /// </summary>
    public class RegisterResult : MonoBehaviour
    {
        const string MessageFormat
            = "このユーザIDとパスワードで、\n「{0}」さんのデータ引き継ぎができます。";

        [SerializeField]
        private GameObject receiver;

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private Text codeText;

        [SerializeField]
        private Text passText;

        [SerializeField]
        private Text message;

        private AnimatorStateInfo info;
        private string userId;
        private string password;

        void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Hide") && 1 <= info.normalizedTime)
            {
                SetActive(false);
            }
        }

        public void SetActive(bool value)
        {
            receiver.SetActive(value);
            gameObject.SetActive(value);
        }

        /// <summary>
        /// アカウント情報を表示する
        /// </summary>
        /// <param name="account">Account.</param>
        public void Setup(UserAccount account)
        {
            // The pieces returned by SubstringAtCount(3) are joined with commas, and this joined
            // text is also what the copy and mail actions send.
            userId = string.Join(",",account.user_code.SubstringAtCount(3).ToArray());
            password = account.password;

            message.text = string.Format(MessageFormat, account.user_name);
            codeText.text = userId;
            passText.text = password;
        }

        public void CopyButton()
        {
            // Copies the comma-joined code as shown, not the raw user code. The panel is closed
            // only when SceneFront exists, and the confirm callback reopens it.
            ClipBoard.Copy("ID:" + userId + ";PASSWORD:" + password);
            var sceneFront = SingletonMonoBehaviour<SceneFront>.Instance;
            if (sceneFront != null)
            {
                sceneFront.ShowConfirm("ID・パスワードをコピーしました。",
                    () =>
                    {
                        SetActive(true);
                    });
                Close();
            }
        }
        public void MailButton()
        {
            string tomail = string.Empty;
            string sub = "【ユーザーID・パスワード】";
            string body = "ID:" + userId + ";Password:" + password;
            // The recipient is left empty, and the subject and body are URL-escaped so they arrive
            // intact in the mailto link.
            string url = "mailto:" + tomail + "?subject=" + WWW.EscapeURL(sub) + "&body=" + WWW.EscapeURL(body);
            Application.OpenURL(url);
        }

        public void Close()
        {
            if (animator.isActiveAndEnabled)
            {
                animator.SetBool("IsClose", true);
            }
        }
    }
}
