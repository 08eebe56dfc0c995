/*
 * Lets the event system hit 2D colliders: it casts a ray from the event camera through the pointer
 * position and adds one RaycastResult for each Collider2D the ray crosses. The ray length is the
 * camera's clip range, and the layer filter comes from the inherited finalEventMask. Sorting layer
 * and order come from the first Renderer found on the hit object or its children, so results can
 * be ranked like sprites.
 */
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// 2Dコライダー用タッチレイキャスター
    /// </summary>
    [AddComponentMenu("Event/Battle/Collider 2D Raycaster")]
    [RequireComponent(typeof(Camera))]
    public class Collider2DRaycaster : PhysicsRaycaster
    {
        protected Collider2DRaycaster()
        {
        }

        /// <summary>
        /// Perform a raycast using the pointer position in the event data.
        /// </summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            // Without a camera there is no ray to cast, and the list is left unchanged.
            if (eventCamera == null) { return; }

            Ray ray = eventCamera.ScreenPointToRay(eventData.position);
            // Limits the ray to the clip range; for example, near 0.3 and far 1000 give a length
            // of 999.7.
            float d = eventCamera.farClipPlane - eventCamera.nearClipPlane;

            RaycastHit2D[] hits;
            // Returns every 2D collider the 3D ray passes through, filtered by the inherited event
            // mask.
            hits = Physics2D.GetRayIntersectionAll(ray, d, finalEventMask);

            if (0 < hits.Length)
            {
                for (int i = 0, max = hits.Length; i < max; i++)
                {
                    // GetComponentInChildren also checks the hit object itself first; a hit with
                    // no renderer gets sorting layer and order 0.
                    Renderer renderer = hits[i].collider.gameObject.GetComponentInChildren<Renderer>();

                    // distance is measured from the camera to the hit's transform position, not to
                    // the hit point, so colliders sharing a transform get the same distance.
                    var raycastResult = new RaycastResult
                    {
                        gameObject = hits[i].collider.gameObject,
                        module = this,
                        distance = Vector3.Distance(eventCamera.transform.position, hits[i].transform.position),
                        worldPosition = hits[i].point,
                        worldNormal = hits[i].normal,
                        index = resultAppendList.Count,
                        sortingLayer = (renderer != null) ? renderer.sortingLayerID : 0,
                        sortingOrder = (renderer != null) ? renderer.sortingOrder : 0
                    };

                    // index was taken from the list count before this add, so new results carry
                    // the positions they land at, following any entries already in the list.
                    resultAppendList.Add(raycastResult);
                }
            }
        }
    }
}
