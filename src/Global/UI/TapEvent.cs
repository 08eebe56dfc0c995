/*
 * Turns press, click and drag messages into onPress, onClick and onLongPress events. time is the
 * timestamp of the pending press, and zero means there is none. A long press, a click, the start
 * of a drag, or disabling clears it. So each press triggers onClick or onLongPress at most once,
 * and never both. Each event is invoked only while the component is active and enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Global.UI
{
    public class TapEvent : MonoBehaviour
    {
        [Header("長押しした場合の時間を指定(0だと長押し無効)")]
        [SerializeField]
        private float interval;

        [Space(10)]
        public UnityEvent onPress;
        public UnityEvent onClick;
        public UnityEvent onLongPress;

        private float time;


        /// MonoBehaviour /////////////////////////////////////////////////////

        protected virtual void Update()
        {
            // With interval 1 and a press at 10.0, the first frame at or after 11.0 fires the long
            // press. An interval of 0 turns this off.
            if (0.0f < interval && 0.0f < time && time + interval <= Time.realtimeSinceStartup)
            {
                // time is cleared before invoking, so a click arriving after the long press is
                // ignored.
                time = 0.0f;

                if (isActiveAndEnabled)
                    onLongPress.Invoke();
            }
        }


        /// TapEvent event ////////////////////////////////////////////////////

        protected virtual void OnPress(bool isDown)
        {
            if (isDown)
            {
                time = Time.realtimeSinceStartup;

                if (isActiveAndEnabled)
                    onPress.Invoke();
            }
        }

        protected virtual void OnClick()
        {
            // If no press is pending, because it was cleared or a long press already fired, the
            // click is dropped.
            if (0.0f < time)
            {
                if (isActiveAndEnabled)
                    onClick.Invoke();

                time = 0.0f;
            }
        }

        protected virtual void OnDragStart()
        {
            time = 0.0f;
        }


        protected virtual void OnDisable()
        {
            time = 0.0f;
        }
    }
}
