/*
 * Confirmation dialog for account registration. OnButton asks through SceneFront's select dialog
 * when one exists, or accepts at once when none does, and then starts the close animation. Update
 * deactivates the dialog and its receiver once the Hide animation has played through.
 */
using Nordatro;
using UnityEngine;

namespace PlayerStatus.UI
{
    /// <summary>
    /// 登録確認
    /// @note パスワード出力が必要なので専用の確認Canvas
    /// </summary>
    public class RegisterConfirm : MonoBehaviour
    {
        [SerializeField]
        private GameObject receiver;

        [SerializeField]
        private Animator animator;

        private AnimatorStateInfo info;

        void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            // Checks for 1 or more, whereas PlayerDetail's animator checks wait for a value above
            // 1.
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

        public void OnButton()
        {
            var logCanvas = SingletonMonoBehaviour<SceneFront>.Instance;
            if (logCanvas != null)
            {
                // The dialog closes right after this call. If the player declines, OnSelect
                // reopens it; if the player accepts, it sends Entry to the state machine.
                logCanvas.ShowSelect("パスワードを発行しますか？", string.Empty, OnSelect);
            }
            else
            {
                OnSelect(true);
            }
            Close();
        }

        public virtual void OnSelect(bool value)
        {
            if (value)
            {
                Manager.State.SendEvent(Task.EventKey.Entry);
            }
            else
            {
                SetActive(true);
            }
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
