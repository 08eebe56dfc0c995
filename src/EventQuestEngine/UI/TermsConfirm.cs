/*
 * Message popup for required-item conditions. Show activates it with the given text, Close sets
 * the animator's IsClose flag, and Update turns the object off once the Hide state has played to
 * its end.
 */
namespace EventQuestEngine.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 条件アイテムの確認.
    /// </summary>
    public class TermsConfirm : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private Text message;

        private AnimatorStateInfo info;

        private void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Hide") && 1f <= info.normalizedTime)
            {
                SetActive(false);
            }
        }

        /// <summary>
        /// 有効の切り替え.
        /// </summary>
        /// <param name="value">Value.</param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// 表示.
        /// </summary>
        /// <param name="text">メッセージ.</param>
        public void Show(string text)
        {
            SetActive(true);
            message.text = text;
        }

        /// <summary>
        /// 画面を閉じる.
        /// </summary>
        public void Close()
        {
            // Closing only drives the animator; the object stays active until Update sees Hide
            // finish.
            animator.SetBool("IsClose", true);
        }
    }
}
