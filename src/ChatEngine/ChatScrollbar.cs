/*
 * Maps the chat scroll camera's position to an NGUI scrollbar each frame. UpdateSize receives the
 * window height, content height and content bottom from ChatCameraScroll and sets the resting bar
 * size. Update derives progress from the camera's vertical position and shrinks the bar while the
 * view is dragged past either end.
 */
namespace ChatEngine
{
    using UnityEngine;

    public class ChatScrollbar : MonoBehaviour
    {
        [SerializeField]
        private GameObject scrollCamera;
        [SerializeField]
        private UIScrollBar scrollbar;
        [SerializeField]
        private ChatCameraScroll cameraScroll;
        [SerializeField]
        private float adjust;
        [SerializeField]
        private float barSpringStrength;

        private float defaultBarSize;

        private float windowHeight;
        private float contentHeight;
        private float contentBottom;

        void Update()
        {
            var progress = 0f;

            // Example: a window of 100, content of 300, bottom at 0 and camera y of 150 give (150
            // - 50 - 0) / 200 = 0.5.
            var cameraPosition = scrollCamera.transform.position.y - (windowHeight / 2) - contentBottom;
            var contentSize = Mathf.Abs(contentHeight - windowHeight);
            // Equal window and content heights would divide by zero, so 0.1 is used instead.
            if (contentSize == 0f)
            {
                contentSize = 0.1f;
            }
            progress = cameraPosition / contentSize;
            scrollbar.value = Mathf.Clamp01(progress);

            // Past either end, the bar shrinks by the overshoot divided by barSpringStrength: a
            // progress of -0.2 with a strength of 2 takes 0.1 off.
            if (progress < 0f)
            {
                scrollbar.barSize = defaultBarSize - Mathf.Abs(progress) / barSpringStrength;
            }
            else if (progress > 1f)
            {
                scrollbar.barSize = defaultBarSize - Mathf.Abs(progress - 1f) / barSpringStrength;
            }
            else
            {
                scrollbar.barSize = defaultBarSize;
            }
        }

        public void UpdateSize(float wh, float ch, float cb)
        {
            windowHeight = wh;
            contentHeight = ch;
            contentBottom = cb;

            // Empty content gives a full bar. Otherwise a window of 100 over content of 300 gives
            // a bar of about 0.33, and content shorter than the window clamps to 1.
            if (contentHeight == 0f)
            {
                defaultBarSize = 1f;
            }
            else
            {
                defaultBarSize = Mathf.Clamp01(windowHeight / contentHeight);
            }
            scrollbar.barSize = defaultBarSize;
        }
    }
}
