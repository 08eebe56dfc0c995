/*
 * Shows a number being typed, up to five characters, across five slots, and enables the enter
 * button only when all five are filled. Setup is the single entry point. It picks a case by the
 * string's length and calls SwitchDigits once per slot, passing either the character at that
 * position or empty text with the slot marked empty. It then calls ButtonEnable to set the
 * button's colour and collider together. Each call rewrites every slot, so the display always
 * mirrors the latest string rather than accumulating changes.
 */
using DG.Tweening;
using EventQuestEngine.UI;
using UnityEngine;
using UnityEngine.UI;

namespace MultiQuestEngine
{
    /// <summary>
    /// 入力番号欄(番号表示 エンターボタン).
    /// </summary>
    public class InputNumbers : MonoBehaviour
    {
        /// <summary>入力番号1文字目.</summary>
        [SerializeField]
        private Text input1;

        /// <summary>入力番号2文字目.</summary>
        [SerializeField]
        private Text input2;

        /// <summary>入力番号3文字目.</summary>
        [SerializeField]
        private Text input3;

        /// <summary>入力番号4文字目.</summary>
        [SerializeField]
        private Text input4;

        /// <summary>入力番号5文字目.</summary>
        [SerializeField]
        private Text input5;

        /// <summary>入力番号がない時に表示される-.</summary>
        [SerializeField]
        private Image noinput1;

        /// <summary>入力番号がない時に表示される-.</summary>
        [SerializeField]
        private Image noinput2;

        /// <summary>入力番号がない時に表示される-.</summary>
        [SerializeField]
        private Image noinput3;

        /// <summary>入力番号がない時に表示される-.</summary>
        [SerializeField]
        private Image noinput4;

        /// <summary>入力番号がない時に表示される-.</summary>
        [SerializeField]
        private Image noinput5;

        /// <summary>エンターボタンのコライダー.</summary>
        [SerializeField]
        private BoxCollider enterButtonCollider;

        /// <summary>エンターボタンの背景.</summary>
        [SerializeField]
        private Image enterButton;

        /// <summary>入力番号の表示設定.</summary>
        public void Setup(string inputNumber)
        {
            // The length decides how many leading slots are filled; the remaining slots are always
            // reset, so passing a shorter string after a longer one blanks the trailing slots. For
            // example, "12" puts "1" in slot 1 and "2" in slot 2, shows the placeholder in slots 3
            // to 5 and leaves the button disabled. A length above five matches no case, so the
            // previous display stays unchanged.
            switch (inputNumber.Length)
            {
                // Empty input shows the placeholder in every slot and leaves nothing in the text
                // fields.
                case 0:
                    SwitchDigits(1, string.Empty, false);
                    SwitchDigits(2, string.Empty, false);
                    SwitchDigits(3, string.Empty, false);
                    SwitchDigits(4, string.Empty, false);
                    SwitchDigits(5, string.Empty, false);
                    // Lengths 0 to 4 all keep the enter button disabled.
                    ButtonEnable(false);

                    break;

                case 1:
                    SwitchDigits(1, GetCharString(inputNumber, 0), true);
                    SwitchDigits(2, string.Empty, false);
                    SwitchDigits(3, string.Empty, false);
                    SwitchDigits(4, string.Empty, false);
                    SwitchDigits(5, string.Empty, false);
                    ButtonEnable(false);

                    break;

                case 2:
                    SwitchDigits(1, GetCharString(inputNumber, 0), true);
                    SwitchDigits(2, GetCharString(inputNumber, 1), true);
                    SwitchDigits(3, string.Empty, false);
                    SwitchDigits(4, string.Empty, false);
                    SwitchDigits(5, string.Empty, false);
                    ButtonEnable(false);

                    break;

                case 3:
                    SwitchDigits(1, GetCharString(inputNumber, 0), true);
                    SwitchDigits(2, GetCharString(inputNumber, 1), true);
                    SwitchDigits(3, GetCharString(inputNumber, 2), true);
                    SwitchDigits(4, string.Empty, false);
                    SwitchDigits(5, string.Empty, false);
                    ButtonEnable(false);

                    break;

                case 4:
                    SwitchDigits(1, GetCharString(inputNumber, 0), true);
                    SwitchDigits(2, GetCharString(inputNumber, 1), true);
                    SwitchDigits(3, GetCharString(inputNumber, 2), true);
                    SwitchDigits(4, GetCharString(inputNumber, 3), true);
                    SwitchDigits(5, string.Empty, false);
                    ButtonEnable(false);

                    break;

                case 5:
                    SwitchDigits(1, GetCharString(inputNumber, 0), true);
                    SwitchDigits(2, GetCharString(inputNumber, 1), true);
                    SwitchDigits(3, GetCharString(inputNumber, 2), true);
                    SwitchDigits(4, GetCharString(inputNumber, 3), true);
                    SwitchDigits(5, GetCharString(inputNumber, 4), true);
                    // Only a complete five-character input turns the button on.
                    ButtonEnable(true);

                    break;
            }
        }

        /// <summary>エンターボタンの有効化処置.</summary>
        private void ButtonEnable(bool value)
        {
            // White marks the enabled state and grey the disabled one.
            if (value)
            {
                enterButton.color = Color.white;
            }
            else
            {
                enterButton.color = Color.grey;
            }

            // The collider is switched together with the colour so that the button's hit area and
            // its look never disagree.
            enterButtonCollider.enabled = value;
        }

        /// <summary>入力番号の桁の値を切り出し.</summary>
        private string GetCharString(string inputNumber, int digits)
        {
            // The digits argument is a zero-based character index here, unlike in SwitchDigits. It
            // must be below the string's length, which Setup guarantees by only asking for
            // positions below the length it switched on.
            return inputNumber.Substring(digits, 1);
        }

        /// <summary>入力番号の表示を切り替え.</summary>
        private void SwitchDigits(int digits, string value, bool flag)
        {
            // Here digits is a one-based slot number from 1 to 5, and other values do nothing. In
            // each slot the text and its placeholder get opposite active states, so exactly one of
            // the pair is visible.
            switch (digits)
            {
                case 1:
                    input1.text = value;
                    input1.gameObject.SetActive(flag);
                    noinput1.gameObject.SetActive(!flag);
                    break;
                case 2:
                    input2.text = value;
                    input2.gameObject.SetActive(flag);
                    noinput2.gameObject.SetActive(!flag);
                    break;
                case 3:
                    input3.text = value;
                    input3.gameObject.SetActive(flag);
                    noinput3.gameObject.SetActive(!flag);
                    break;
                case 4:
                    input4.text = value;
                    input4.gameObject.SetActive(flag);
                    noinput4.gameObject.SetActive(!flag);
                    break;
                case 5:
                    input5.text = value;
                    input5.gameObject.SetActive(flag);
                    noinput5.gameObject.SetActive(!flag);
                    break;
            }
        }
    }
}
