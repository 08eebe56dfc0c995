/*
 * Gathers the event quest screen panels into one component so other code reaches them through
 * properties. SetActive turns the UI camera on and off together with the canvas.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace EventQuestEngine.UI
{
    public class UICanvas : MonoBehaviour
    {
        /// <summary>
        /// FormerlySerializedAs lets data serialized under the name camera load into this field.
        /// </summary>
        [FormerlySerializedAs("camera")]
        [SerializeField]
        GameObject uiCamera = default;

        [SerializeField]
        TopicPath topicPath       = default;
        [SerializeField]
        EventList eventList       = default;
        [SerializeField]
        AdventList adventList     = default;
        [SerializeField]
        QuestList questList       = default;
        [SerializeField]
        Preparation preparation   = default;
        [SerializeField]
        DungeonBG dungeonBG       = default;
        [SerializeField]
        EventBG eventBG           = default;
        [SerializeField]
        QuestEngine.UI.WorldMap worldMap = default;
        [SerializeField]
        Receiver receiver         = default;

        public TopicPath TopicPath => topicPath;
        public EventList EventList => eventList;
        public AdventList AdventList => adventList;
        public QuestList QuestList => questList;
        public Preparation Preparation => preparation;
        public DungeonBG DungeonBG => dungeonBG;
        public EventBG EventBG => eventBG;
        public QuestEngine.UI.WorldMap WorldMap => worldMap;
        public Receiver Receiver => receiver;

        public void SetActive(bool value)
        {
            uiCamera.SetActive(value);
            gameObject.SetActive(value);
        }
    }
}
