/*
 * Drives the repair list scrollbar from the scroll camera while the WeaponSelect state is active.
 * It waits for RepairMaker's grid reposition to end before measuring. Zero start and end positions
 * mean the bar is unmeasured, so SetupScrollbar runs; otherwise the camera's travel sets the bar
 * value. Overscroll shrinks the bar size.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Linq;
using Menu;
using Nordatro;

namespace RepairEngine
{
    public class RepairScrollbar : MonoBehaviour
    {                                     
        [SerializeField]GameObject scrollCamera;
        [SerializeField]UIScrollBar scrollbar;
        [SerializeField]Transform objectsParent;
        [SerializeField]float barSpringStrength;
        [SerializeField]UIWidget screenSize;
        [SerializeField,FormerlySerializedAs("camera")]UIDraggableCamera draggableCamera;
		
        Vector3 startPosition;
        Vector3 endPosition;
        float dist;
        float defaultBarSize;
        IOrderedEnumerable<GameObject> sortedList;
           
        void Update()
        {   
            if (scrollbar == null)
            {
                scrollbar = GetComponent<UIScrollBar>();
            }
            if (RepairSceneManager.Instance.CurrentStateName == "WeaponSelect" && RepairMaker.Instance.repositionEnd)
            {
                // Both zero means unmeasured; ResetPosition brings this state back after each grid
                // reposition.
                if (startPosition == Vector3.zero && endPosition == Vector3.zero)
                {
                    SetupScrollbar();
                }
                else
                {       
                    float distance = startPosition.y - scrollCamera.transform.localPosition.y;
                    // Fraction of the travel covered: 0 at the start position, 1 at the end,
                    // beyond that when overscrolled.
                    float i = distance / dist;
                    if (startPosition.y >= scrollCamera.transform.localPosition.y)
                    {
                        scrollbar.value = i;
                    }
                    else
                    {
                        scrollbar.value = 0.0f;
                    }
                    if (i > 1.0f || i < 0.0f)
                    {   
                        if (scrollbar.barSize > 0.001f)
                        {
                            // Overscroll shrinks the bar by overshoot over barSpringStrength; e.g.
                            // defaultBarSize 0.4, strength 10, i 1.2 gives 0.38. Below 0.001 the
                            // size is left alone.
                            scrollbar.barSize = defaultBarSize - (i > 1.0f ? Mathf.Abs(i - 1.0f) / barSpringStrength : Mathf.Abs(i) / barSpringStrength);
                            return; 
                        }
                    }
                    else
                    {
                        scrollbar.barSize = defaultBarSize;
                    }
                }
            }
        }

        /// <summary>
        /// Measures the list once: travel from the first camera position to the end, and bar size
        /// as screen height over list height, e.g. 600 / 1500 = 0.4.
        /// </summary>
        void SetupScrollbar()
        {
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(objectsParent);
            float r = 0f;
            StartCoroutine(RepairMaker.Instance.ScrollCameraFit());
            startPosition = RepairMaker.Instance.firstScrollCameraLocalPosition;
            r = Mathf.Abs(RepairMaker.Instance.firstScrollCameraLocalPosition.y - bounds.max.y);   
            endPosition = bounds.min + new Vector3(0.0f,r,0.0f);
            dist = Mathf.Abs(startPosition.y - endPosition.y);
            float barSize = screenSize.height / bounds.size.y;
            defaultBarSize = barSize;
            scrollbar.barSize = defaultBarSize;         
        }
        /// <summary>
        /// Forces the next Update to measure again.
        /// </summary>
        public void ResetPosition()
        {
            startPosition = Vector3.zero;
            endPosition = Vector3.zero;
        }
    }
}
