/*
 * Shows an integer in a Text and rewrites the text only when the value actually changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
    /// <summary>
    /// 秒針
    /// </summary>
    public class ClockCounter : MonoBehaviour
    {
        [SerializeField] Text counter;
        private int timer;


        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Reset()
        {
            // -1 differs from 0, so the following SetTime(0) is not skipped and the text is
            // redrawn as "0".
            timer = -1;//現在の値
            SetTime(0);
        }

        public void SetTime(int value)
        {
            // Repeated calls with the same value cost nothing.
            if (timer == value) { return; }

            timer = value;//現在の値
            counter.text = timer.ToString();
        }
    }
}
