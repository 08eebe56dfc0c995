using UnityEngine;

namespace PurchaseEngine
{
    /// <summary>
    /// 上部画面名の制御を行います。
    /// </summary>
    public class TopicPath : MonoBehaviour
    {
        /// <summary>
        /// アクティブ状態を切り替えます。
        /// </summary>
        /// <param name="value">true: アクティブ  false: 非アクティブ</param>
        public void SetActive(bool value)
        {
            // Only toggles visibility.
            gameObject.SetActive(value);
        }
    }
}
