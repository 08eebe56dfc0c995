// Stand-in for the Unity engine: UnityEngine.EventSystems.PhysicsRaycaster; with no 3D physics to cast against, its own Raycast finds nothing.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class PhysicsRaycaster : BaseRaycaster
    {
        Camera cachedCamera;

        protected PhysicsRaycaster() { }

        public override Camera eventCamera { get { if (cachedCamera == null) cachedCamera = GetComponent<Camera>(); return cachedCamera ?? Camera.main; } }
        public int eventMask { get; set; } = -1;
        public int finalEventMask { get { var c = eventCamera; return c != null ? c.cullingMask & eventMask : -1; } }
        public virtual int depth { get { return eventCamera != null ? (int)eventCamera.depth : 0xFFFFFF; } }
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }
}
