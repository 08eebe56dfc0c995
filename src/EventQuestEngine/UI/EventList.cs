/*
 * Hosts the event area scroll view and the highlighted selection. Setup replaces any previous
 * scroll instance with a fresh clone under the drag area, links the drag handler and initializes
 * the view. SetSelectEvent moves a given entry under selectEvent at its current world position.
 * Clear destroys both the scroll instance and anything moved under selectEvent. SwitchAdventList
 * sends the AdventList event.
 */
using Nordatro;
using UnityEngine;
using Model;

namespace EventQuestEngine.UI
{
    public class EventList : MonoBehaviour
    {
        [SerializeField]
        private Prefab scrollViewPrefab;

        [SerializeField]
        private UIDragScrollView drag;

        [SerializeField]
        private EventScrollView scroll;

        [SerializeField]
        private CanvasGroup listFade;

        [SerializeField]
        private RectTransform selectEvent;

        [SerializeField]
        private SelectParticle selectParticle;

        public EventScrollView Scroll { get { return scroll; } }

        public SelectParticle Particle { get { return selectParticle; } }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            Clear();

            GameObject obj = scrollViewPrefab.CloneAsChildren(drag.transform, CloneMode.FollowParent);
            scroll = obj.GetComponent<EventScrollView>();
            drag.scrollView = scroll.ScrollView;

            scroll.Init();
            scroll.Setup();
        }

        public void SetSelectEvent(RectTransform trans)
        {
            // selectEvent is given identity rotation and unit scale and moved onto the entry. The
            // entry, zeroed beneath it, then stays where it was on screen.
            selectEvent.localRotation = Quaternion.identity;
            selectEvent.localScale = Vector3.one;
            selectEvent.position = trans.position;

            trans.SetParent(selectEvent);
            trans.localScale = Vector3.one;
            trans.anchoredPosition = Vector2.zero;
        }

        public void Clear()
        {
            if (scroll != null)
            {
                Object.Destroy(scroll.gameObject);
            }

            drag.scrollView = null;

            // Entries moved by SetSelectEvent belong to selectEvent from then on, so Clear
            // destroys them separately from the scroll view.
            foreach (Transform trans in selectEvent)
            {
                Object.Destroy(trans.gameObject);
            }
        }

        public void SwitchAdventList()
        {
            EventQuestScene.State.SendEvent(Task.StateEventKey.AdventList);
        }
    }
}
