/*
 * While pressed, maps the touch's height within the scrollbar's touch area to a 0 to 1 rate. It
 * moves the drag camera down from RepairMaker's first camera position by that rate times the list
 * height less one unit. It stops following when the touch leaves the allowed region.
 */
using UnityEngine;
using Nordatro;
using Menu;

namespace RepairEngine
{
    public class RepairScrollBarTouch : MonoBehaviour
    {
        [SerializeField]UIWidget touchArea;
        [SerializeField]UIDraggableCamera dragCamera;
        [SerializeField]Transform objectsParent;
        bool onTouch;

        /// <summary>
        /// NGUI press callback; starts or stops per-frame tracking.
        /// </summary>
        void OnPress(bool onTouch)
        {
            this.onTouch = onTouch;
        }

        void Update()
        {
            if (onTouch)
            {
                Bounds touchAreaBounds = NGUIMath.CalculateAbsoluteWidgetBounds(touchArea.transform);
                Bounds fitec = NGUIMath.CalculateAbsoluteWidgetBounds(objectsParent);
                Vector3 four = new Vector3(fitec.min.x,fitec.min.y + 1.0f + 0.0f,fitec.min.z);
                
                // Keeps following only if the touch is right of this object's x minus 0.08, or
                // above the top of the area, and below world y 0.55. Otherwise tracking ends.
                if (UICamera.lastWorldPosition.x > transform.position.x - 0.08f||
                  touchAreaBounds.max.y < UICamera.lastWorldPosition.y)
                {

                    if (UICamera.lastWorldPosition.y < 0.55f)
                    {
                        float distance = CalcDistanceY(touchAreaBounds.max,UICamera.lastWorldPosition);
                        float distance2 = CalcDistanceY(touchAreaBounds.max,touchAreaBounds.min);
                        // Negative rates (touch above the top) become 0, and the next line caps at
                        // 1. Example: area top 0.5, bottom -0.5, touch at 0.0 gives rate 0.5.
                        float rate = distance / distance2 >= 0 ? distance / distance2 : 0.0f;
                        rate = rate <= 1 ? rate : 1.0f;
                        // List height minus one unit; for a list 5 high this is 4, so rate 0.5
                        // moves the camera down 2.
                        float r1234 = CalcDistanceY(fitec.max,four);
                        dragCamera.transform.position = new Vector3(
                            RepairMaker.Instance.firstScrollCameraPosition.x,
                            RepairMaker.Instance.firstScrollCameraPosition.y - r1234 * rate,
                            RepairMaker.Instance.firstScrollCameraPosition.z);
                        return;
                    } 
                }
                onTouch = false;
            }
        }

        float CalcDistanceY(Vector3 upper,Vector3 lower)
        {
            return upper.y - lower.y;
        }
    }
}
