/*
 * Keeps an NGUI scrollbar in step with a scroll camera on the reinforce screen. It acts only while
 * the scene manager reports the Top or RemodelTop state and ReinforceMaker has finished
 * repositioning. In that case each frame either measures the content once or turns the camera's
 * vertical offset into a scrollbar value. When the camera is dragged past either end, the bar
 * shrinks like a spring and returns to its measured size once back in range. ResetPosition clears
 * the measurement so the next qualifying frame measures again.
 */
using Nordatro;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

namespace ReinforceEngine
{
    /// <summary>
    /// 装備カメラのスクロールバーのサイズ伸縮コントロール
    /// </summary>
    public class ReinforceScrollbar : MonoBehaviour
    {
        [SerializeField]
        GameObject scrollCamera;

        [SerializeField]
        UIScrollBar scrollbar;

        [SerializeField]
        Transform objectsParent;

        [SerializeField]
        float barSpringStrength;

        [SerializeField]
        UIWidget screenSize;

        [SerializeField]
        [FormerlySerializedAs("camera")]
        UIDraggableCamera draggableCamera;

        /// <summary>
        /// A start and end both at zero mark the scrollbar as not yet measured; SetupScrollbar
        /// fills them in and ResetPosition clears them.
        /// </summary>
        Vector3 startPosition;
        Vector3 endPosition;
        float adjust;
        float dist;
        float defaultBarSize;

        IOrderedEnumerable<GameObject> sortedList;

        private void Update()
        {
            if (scrollbar == null)
            {
                scrollbar = GetComponent<UIScrollBar>();
            }

            var currentStatus = ReinforceSceneManager.Instance.CurrentStatus;

            if (currentStatus == "Top" || currentStatus == "RemodelTop")
            {
                if (ReinforceMaker.Instance.repositionEnd == true)
                {
                    if (startPosition == Vector3.zero && endPosition == Vector3.zero)
                    {
                        SetupScrollbar();
                    }
                    else
                    {
                        // Maps camera height to 0..1 along the content. For example, start y 0,
                        // camera y -150 and dist 300 give 0.5. Past the bottom the value exceeds
                        // 1, and above the start it goes negative.
                        float len = startPosition.y - scrollCamera.transform.localPosition.y;
                        float position = len / dist;
                        if (startPosition.y >= scrollCamera.transform.localPosition.y)
                        {
                            scrollbar.value = position;
                        }
                        else
                        {
                            scrollbar.value = 0;
                        }

                        if (position > 1 || position < 0)
                        {
                            if (scrollbar.barSize > 0.001f)
                            {
                                // Shrinks the bar by the overshoot divided by barSpringStrength,
                                // so default 0.4, position 1.2 and strength 2 give 0.3. No further
                                // shrink is applied once the bar is at or below 0.001.
                                float barSize = defaultBarSize - (position > 1 ? Mathf.Abs(position - 1) / barSpringStrength : Mathf.Abs(position) / barSpringStrength);
                                scrollbar.barSize = barSize;
                            }
                        }
                        else
                        {
                            scrollbar.barSize = defaultBarSize;
                        }
                    }
                }
            }
        }

        void SetupScrollbar()
        {
            var viewSize = NGUIMath.CalculateRelativeWidgetBounds(objectsParent);
            float minMaxHeight = 0;

            StartCoroutine(SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollCameraFit());
            startPosition = SingletonMonoBehaviour<ReinforceMaker>.Instance.firstScrollCameraLocalPosition;
            minMaxHeight = Mathf.Abs(SingletonMonoBehaviour<ReinforceMaker>.Instance.firstScrollCameraLocalPosition.y - viewSize.max.y);

            endPosition = viewSize.min + new Vector3(0, minMaxHeight, 0f);
            dist = Mathf.Abs(startPosition.y - endPosition.y);


            // The bar's resting size is the visible fraction of the content; a 600-high screen
            // over 1500 of content gives 0.4.
            float percentage = screenSize.height / viewSize.size.y;
            defaultBarSize = percentage;
            scrollbar.barSize = defaultBarSize;
        }

        public void ResetPosition()
        {
            startPosition = Vector3.zero;
            endPosition = Vector3.zero;
        }

    }
}
