/*
 * While a press is held, this component repeatedly invokes onEvent with a running count and
 * itself. OnPress(true) arms the timers and resets the count and drag total. Update polls the
 * real-time clock: the first call comes press seconds after the press, and later calls come at
 * least interval seconds apart. Releasing, any drag movement, or Cancel stops the calls.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Global.UI
{
	public interface ILongBarrage
	{
		void Cancel();
	}

    public class LongBarrageEvent : MonoBehaviour, ILongBarrage
    {

        [SerializeField]
        private float press    = 0.5f;
        [SerializeField]
        private float interval = 0.1f;

        [SerializeField]
        private BarrageEvent onEvent;

        private Vector2 drag;
        private bool    isTap;

        private int   counter;
        private float time;
        private float wait;

        /// LongEvent private method //////////////////////////////////////////

        private void OnPress(bool isPress)
        {
            isTap = isPress;
            if (isTap)
            {
                // time is the moment repeats may start. Setting wait to now lets the first repeat
                // fire as soon as time has passed. With press 0.5 and interval 0.1, calls start
                // 0.5 s after the press and then follow every 0.1 s or more, depending on frame
                // timing.
                time = Time.realtimeSinceStartup + press;
                wait = Time.realtimeSinceStartup;
                drag = Vector2.zero;
                counter = 0;
            }
        }

        private void Update()
        {
            // drag only grows after a press, so any movement at all ends repeats for that press. A
            // new OnPress(true) resets it.
            if (   isTap 
				&& time < Time.realtimeSinceStartup
				&& drag.Equals(Vector2.zero)
				&& wait < Time.realtimeSinceStartup)
            {
                counter++;
                onEvent.Invoke(counter, this);
                wait = Time.realtimeSinceStartup + interval;
            }
        }

        private void OnDrag(Vector2 delta)
        {
            // Absolute values are summed so that back-and-forth moves cannot cancel out to zero.
            drag.x += Mathf.Abs(delta.x);
            drag.y += Mathf.Abs(delta.y);
        }

		/// ILongBarrage public method ////////////////////////////////////////

		public void Cancel()
		{
			isTap = false;
		}

		/// BarrageEvent nested class /////////////////////////////////////////

        [System.Serializable]
        public class BarrageEvent : UnityEvent<int, ILongBarrage> {}
    }
}
