/*
 * Invokes onEvent once a press has been held for interval seconds of real time, which ignores time
 * scale. The event fires only if no drag has been reported since the press began, and releasing
 * before then cancels it.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Global.UI
{
    public class LongTapEvent : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent onEvent;

        [SerializeField]
        private float interval = 0.5f;

        private Vector2 drag;
        private bool isTap;
        private float time;

        void OnPress(bool isPress)
        {
            isTap = isPress;
            if (isTap)
            {
                time = Time.realtimeSinceStartup + interval;
                drag = Vector2.zero;
            }
        }

        void Update()
        {
            if (isTap && time < Time.realtimeSinceStartup && drag.Equals(Vector2.zero))
            {
                isTap = false;
                onEvent.Invoke();
            }
        }

        void OnDrag(Vector2 delta)
        {
            // Absolute values are summed, so movement that goes back and forth cannot cancel out
            // to zero.
            drag.x += Mathf.Abs(delta.x);
            drag.y += Mathf.Abs(delta.y);
        }
    }
}
