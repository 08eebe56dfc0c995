// Stand-in for the Unity engine: UnityEngine.EventSystems.BaseEventData, the data handed to event handlers.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>
        /// Leaves currentInputModule null for good; in Unity it is the event system's current input
        /// module.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { currentInputModule = null; this.eventSystem = eventSystem; }

        readonly EventSystem eventSystem;
        public object currentInputModule { get; }
        public bool used { get; private set; }
        public void Use() { used = true; }
        public void Reset() { used = false; }
        public GameObject selectedObject
        {
            get { return eventSystem != null ? eventSystem.currentSelectedGameObject : null; }
            set { if (eventSystem != null) eventSystem.SetSelectedGameObject(value); }
        }
    }
}
