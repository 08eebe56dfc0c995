/*
 * Result screen for a material draw, holding the single and multi views and the retry button.
 * SetRetryButton configures the button from a gacha group and, when a time limit applies, reads
 * the remaining time; Update then keeps re-reading it each frame while the stored whole-second
 * value is above 0. The button is shut when that value reaches 0 or when no draws remain.
 */
namespace GachaEngine.UI
{
    using GachaEngine.Task;
    using Model;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class MateriaResult : GachaSwitch
    {
        [SerializeField] MateriaSingle single;
        [SerializeField] MateriaMulti multi;
        [SerializeField] LotButton lotButton;
        GachaGroupData gachaGroup;
        int timer;

        public MateriaSingle Single { get { return single; } }
        public MateriaMulti Multi { get { return multi; } }
        public LotButton LotButton { get { return lotButton; } }
        
        /// <summary>
        /// Hiding also hides both child views; showing leaves them as they were.
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            if (!value)
            {
                single.SetActive(false);
                multi.SetActive(false);
            }
        }

        public void SetRetryButton(GachaGroupData data)
        {
            // -1 keeps Update from polling until UpdateTimer stores a value; with null data the
            // button stays hidden.
            timer = -1;
            gachaGroup = data;
            lotButton.SetActive(false);
            if (data == null) { return; }

            lotButton.SetActive(true);
            lotButton.Setup(data);
            // A negative LimitTime leaves timer at -1, so no countdown runs.
            if (0.0f <= data.LimitTime) { UpdateTimer(); }
            // The button shuts only when RestCount is exactly 0.
            if (0 <= data.RestCount && data.RestCount == 0) { ShutOut(); }
        }

        void Update()
        {
            if (0 < timer) { UpdateTimer(); }
        }

        /// <summary>
        /// Truncates the remaining seconds and acts only when the whole number changes. Example:
        /// TimeLeft 2.7 stores 2; when it drops to 0.4 the value becomes 0, ShutOut runs and Update
        /// stops polling because timer is no longer above 0.
        /// </summary>
        void UpdateTimer()
        {
            int t = (int)gachaGroup.TimeLeft;
            if (t != timer)
            {
                timer = t;
                if (timer == 0) { ShutOut(); }
            }
        }
        
        void ShutOut()
        {
            lotButton.ShutOut();
        }

        public void ClearResult()
        {
            single.Clear();
            multi.Clear();
        }

        public void OnBack()
        {
            GachaScene.State.SendEvent(GachaSendKey.BackEvent);
        }
    }
}
