/*
 * Lets the player move the equipment scroll camera by pressing and dragging along a touch strip.
 * NGUI's OnPress toggles a flag. While the flag is set, Update maps the pointer's height within
 * the strip to a fraction of the content height and places the camera that far below
 * ReinforceMaker's first camera position.
 */
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
    public class ReinforceScrollBarTouch : MonoBehaviour
    {
        [SerializeField]
        UIWidget touchArea;

        [SerializeField]
        UIDraggableCamera dragCamera;

        [SerializeField]
        Transform objectsParent;

        bool onTouch = false;

        void OnPress(bool onTouch)
        {
            this.onTouch = onTouch;
        }

        void Update()
        {
            if (onTouch == true)
            {
                var scrollArea = NGUIMath.CalculateAbsoluteWidgetBounds(touchArea.transform);
                var bound = NGUIMath.CalculateAbsoluteWidgetBounds(objectsParent);
                Vector3 centerPosition = new Vector3(bound.min.x, bound.min.y + 1, bound.min.z);

                // Dragging continues only while the pointer stays within these thresholds. Leaving
                // them clears onTouch, so tracking stops until the next press.
                if (UICamera.lastWorldPosition.x > base.transform.position.x - 0.02f ||
                   scrollArea.max.y < UICamera.lastWorldPosition.y)
                {
                    if (UICamera.lastWorldPosition.y < 0.55f)
                    {
                        float dist = CalcDistanceY(scrollArea.max, UICamera.lastWorldPosition);
                        float area_dist = CalcDistanceY(scrollArea.max, scrollArea.min);
                        // This is the fraction of the strip measured from its top, clamped to
                        // 0..1. With top 0.5, bottom -0.5 and the pointer at 0, the rate is 0.5.
                        float rate = dist / area_dist;

                        rate = rate >= 0 ? rate : 0;
                        rate = rate <= 1 ? rate : 1;

                        // This is the content height less one unit, since centerPosition sits one
                        // unit above the content's bottom.
                        float clickedDist = CalcDistanceY(bound.max, centerPosition);

                        dragCamera.transform.position = new Vector3(SingletonMonoBehaviour<ReinforceMaker>.Instance.firstScrollCameraPosition.x,
                            SingletonMonoBehaviour<ReinforceMaker>.Instance.firstScrollCameraPosition.y - clickedDist * rate,
                            SingletonMonoBehaviour<ReinforceMaker>.Instance.firstScrollCameraPosition.z);
                    }
                    else
                    {
                        onTouch = false;
                    }
                }
                else
                {
                    onTouch = false;
                }
            }
        }

        float CalcDistanceY(Vector3 a, Vector3 b)
        {
            // The result is signed and is positive when a lies above b.
            var result = a.y - b.y;
            return result;
        }
    }
}
