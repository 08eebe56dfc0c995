/*
 * Plays a slide sound when a horizontal drag is released.
 */
using UnityEngine;
using Nordatro;

namespace Menu
{
    public class SwipeSound : MonoBehaviour
    {
        bool isRight;
        float range = 0;

        void Start()
        {

        }

        public void SetEnable(bool value)
        {
            base.enabled = value;
        }

        /// <summary>
        /// Plays only on release after a drag while enabled, then clears range so one release plays
        /// the sound once.
        /// </summary>
        void OnPress(bool onPress)
        {
            if (!onPress && range > 0 && base.enabled)
            {
				if (isRight)
				{
					SoundController.PlaySE(Nordatro.Sound.SE.SlideOut);
				}
				else
				{
					SoundController.PlaySE(Nordatro.Sound.SE.SlideIn);
				}
                
                range = 0;
            }
        }

        void OnDrag(Vector2 delta)
        {
            range = Mathf.Abs(delta.x);
            // Only the latest drag delta counts; x above 1 means right, so 0.5 counts as left.
            isRight = delta.x > 1f ? true : false;
        }
    }
}
