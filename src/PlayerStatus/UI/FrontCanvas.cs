/*
 * Front-layer canvas of the status screen, holding the register dialogs, the text input, the title
 * sort control and an input receiver. SetActive switches the canvas together with its own UI
 * camera. OnBack turns the back button into an action that depends on the state. On the status
 * view it steps back to the previously viewed user or closes the screen, and from any sub-view it
 * returns to the status view.
 */
using UnityEngine;
using Nordatro;
using PlayerStatus;
using PlayerStatus.UI;

namespace PlayerStatus.UI
{
    public class FrontCanvas : MonoBehaviour
    {

        [SerializeField]
        private GameObject uiCamera;

        [SerializeField]
        private GameObject receiver;

        [SerializeField]
        private RegisterConfirm registerConfirm;

        [SerializeField]
        private RegisterResult registerResult;

        [SerializeField]
        private TextInput textInput;

        [SerializeField]
        private TitleSort titleSort;

        public RegisterConfirm RegisterConfirm
        {
            get { return registerConfirm; }
        }

        public RegisterResult RegisterResult
        {
            get { return registerResult; }
        }

        public TextInput Input
        {
            get { return textInput; }
        }

        public TitleSort TitleSort
        {
            get { return titleSort; }
        }
        /// <summary>
        /// 入力受付のActive設定
        /// </summary>
        /// <param name="value">If set to <c>true</c> value.</param>
        public void EnableReceiver(bool value)
        {
            receiver.SetActive(value);
        }
        /// <summary>
        /// StatusのCanvasはカメラがあるので、表示とかもあわせてACtive設定
        /// </summary>
        /// <param name="value">If set to <c>true</c> value.</param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            uiCamera.SetActive(value);
        }
        /// <summary>
        /// 戻る（Previousとして処理）
        /// </summary>
        public void OnBack()
        {
            // The viewed-user stack holds each distinct id opened since it was last cleared. With
            // only one entry there is nothing to go back to, so the screen closes instead of
            // sending Previous.
            if (Manager.State.IsStatus)
            {
                if (1 < Manager.Data.UserIds.Count)
                {
                    Manager.State.SendEvent(Task.EventKey.Previous);
                }
                else
                {
                    Manager.Close();
                }
            }
            if (Manager.State.IsTitleSelect
                || Manager.State.IsRecord
                || Manager.State.IsRegister
                || Manager.State.IsPassword
                || Manager.State.IsUserName
                || Manager.State.IsComment)
            {
                Manager.State.SendEvent(Task.EventKey.Status);
            }
        }
    }
}
