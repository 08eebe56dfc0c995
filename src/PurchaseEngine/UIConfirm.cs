/*
 * Holds the inspector references to the age check, minor guide and cancel screens and exposes them
 * read-only. Other code reaches the three confirm screens through this sheet, and SetActive shows
 * or hides the whole sheet.
 */
using UnityEngine;

namespace PurchaseEngine
{
    /// <summary>
    ///  確認シートの制御を行います。
    /// </summary>
    public class UIConfirm : MonoBehaviour
    {
        [SerializeField]
        AgeConfirm ageConfirm;
        [SerializeField]
        MinorConfirm minorConfirm;
        [SerializeField]
        WithoutConfirm withoutConfirm;

        public AgeConfirm Age { get { return ageConfirm; } }
        public MinorConfirm Minor { get { return minorConfirm; } }
        public WithoutConfirm Without { get { return withoutConfirm; } }

        /// <summary>
        /// アクティブ状態を切り替えます。
        /// </summary>
        /// <param name="value">true: アクティブ  false: 非アクティブ</param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
    }
}
