/*
 * Hosts the advent schedule scroll view. Setup destroys any previous instance, clones a fresh
 * scroll view prefab under the drag area, links the drag handler and fills the view with the
 * schedules. Clear destroys the instance and unlinks the handler. SwitchEventList sends the
 * DungeonList event.
 */
using Nordatro;
using UnityEngine;
using Model;

namespace EventQuestEngine.UI
{
    public class AdventList : MonoBehaviour
    {
        [SerializeField]
        private Prefab scrollViewPrefab;

        [SerializeField]
        private UIDragScrollView drag;

        [SerializeField]
        private AdventScrollView scroll;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(AdventSchedule[] schedules)
        {
            Clear();

            GameObject obj = scrollViewPrefab.CloneAsChildren(drag.transform, CloneMode.FollowParent);
            scroll = obj.GetComponent<AdventScrollView>();
            drag.scrollView = scroll.ScrollView;

            scroll.Init();
            scroll.Setup(schedules);
        }

        public void Clear()
        {
            if (scroll != null)
            {
                // Object.Destroy takes effect at the end of the frame, so the old view can briefly
                // coexist with the new one made in Setup.
                Object.Destroy(scroll.gameObject);
            }

            drag.scrollView = null;
        }

        public void SwitchEventList()
        {
            EventQuestScene.State.SendEvent(Task.StateEventKey.DungeonList);
        }
    }
}
