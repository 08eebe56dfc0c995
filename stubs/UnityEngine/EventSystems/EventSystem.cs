// Stand-in for the Unity engine: UnityEngine.EventSystems.EventSystem, a holder of the current selection.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static EventSystem currentSystem;

        public static EventSystem current { get { return currentSystem; } set { currentSystem = value; } }
        public GameObject currentSelectedGameObject { get; private set; }
        public GameObject firstSelectedGameObject { get; set; }
        public bool sendNavigationEvents { get; set; } = true;
        public int pixelDragThreshold { get; set; } = 10;
        public bool alreadySelecting { get; private set; }

        protected override void OnEnable() { base.OnEnable(); if (currentSystem == null) currentSystem = this; }
        protected override void OnDisable() { if (currentSystem == this) currentSystem = null; base.OnDisable(); }

        /// <summary>
        /// Only stores the object; Unity also sends the old selection OnDeselect and the new one
        /// OnSelect.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { currentSelectedGameObject = selected; }
        /// <summary>
        /// Always false here; in Unity the current input module decides.
        /// </summary>
        public bool IsPointerOverGameObject() { return false; }
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
