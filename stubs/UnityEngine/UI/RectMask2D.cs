// Stand-in for the Unity engine: UnityEngine.UI.RectMask2D, a holder; its children are clipped to its rect in the engine.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class RectMask2D : UIBehaviour
    {
        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
        public Rect canvasRect { get { return rectTransform != null ? rectTransform.rect : new Rect(); } }
        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return true; }
    }
}
