/*
 * Runs the account takeover panels on the title. The start button opens the top panel over a touch
 * receiver, OK moves on to the confirm popup, and Yes sends the entered ID and password to the
 * server. On success the result panel appears, and its OK restarts the title scene. On failure an
 * error confirm is shown and the popup stays open for another try.
 */
using Global.UI;
using Nordatro;
using Model;
using UnityEngine;

namespace TitleEngine.UI
{
    public class TitleDeviceChange : MonoBehaviour
    {
        [SerializeField]
        private ButtonEvent startButton;

        [SerializeField]
        private GameObject receiver;

        [SerializeField]
        private GameObject topRoot;

        [SerializeField]
        private GameObject popupRoot;

        [SerializeField]
        private GameObject resultRoot;

        [SerializeField]
        private UIInput idInput;

        [SerializeField]
        private UIInput passwordInput;

        public void StartButtonEnable(bool value)
        {
            this.startButton.gameObject.SetActive(value);
        }

        public void ReceiverEnable(bool value)
        {
            this.receiver.SetActive(value);
        }

        public void OnStartButton()
        {
            this.topRoot.SetActive(true);
            this.receiver.SetActive(true);
        }

        public void OnTopOkButton()
        {
            this.topRoot.SetActive(false);
            this.popupRoot.SetActive(true);
        }

        public void OnTopCancelButton()
        {
            this.topRoot.SetActive(false);
            this.receiver.SetActive(false);
        }

        public void OnPopupYesButton()
        {
            // The loading cover stays up until the reply arrives; on failure it is only hidden
            // after the error confirm is dismissed.
            SceneFront.TryShowLoading(true);

            ApiCall.Takeover(
                this.idInput.value,
                this.passwordInput.value,
                (v) =>
                {
                    if (v.result)
                    {
                        // 引き継ぎ成功
                        this.popupRoot.SetActive(false);
                        this.resultRoot.SetActive(true);
                        SceneFront.TryShowLoading(false);
                        // The player now counts as having finished the tutorial, which
                        // TitleScene.GameStart reads when picking the next scene.
                        GameData.IsTutee = false;
                    }
                    else
                    {
                        // 引き継ぎ失敗．
                        SceneFront.TryShowConfirm(
                            "IDまたはパスワードが間違ってます",
                            () =>
                            {
                                SceneFront.TryShowLoading(false);
                            });
                    }
                });
        }

        public void OnPopupNoButton()
        {
            this.topRoot.SetActive(true);
            this.popupRoot.SetActive(false);
        }

        public void ResultOkButton()
        {
            SceneFront.TryShowConfirm(
                "引き継ぎが完了しました。\n再起動します。",
                () =>
                {
                    // Reloading the Title scene runs the whole title flow again from its start.
                    Application.LoadLevel("Title");
                });
        }

        public void IdInputFieldOnChange()
        {
            // Line breaks are removed on every change, so pressing Enter or pasting several lines
            // never puts a newline into the value sent to the server.
            this.idInput.value = this.idInput.value.Replace("\n", string.Empty);
        }

        public void PasswordInputFieldOnChange()
        {
            this.passwordInput.value = this.passwordInput.value.Replace("\n", string.Empty);
        }
    }
}
