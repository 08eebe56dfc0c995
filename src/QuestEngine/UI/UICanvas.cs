namespace QuestEngine.UI
{
    using Task;
    using UnityEngine;

    /// <summary>
    /// Exposes the quest scene's panels through read-only properties: the breadcrumb, world map,
    /// header, area list, dungeon list, preparation screen and receiver. Every reference comes from
    /// a serialized field set on the component, and this class never assigns or changes them.
    /// </summary>
    public class UICanvas : MonoBehaviour
    {
        [SerializeField]
        private TopicPath topicPath;
        [SerializeField]
        private WorldMap worldMap;
        [SerializeField]
        private HeaderImage headerImage;
        [SerializeField]
        private AreaList areaList;
        [SerializeField]
        private DungeonList dungeonList;
        [SerializeField]
        private Preparation preparation;
        [SerializeField]
        private Receiver receiver;

        public TopicPath TopicPath { get { return topicPath; } }
        public WorldMap WorldMap { get { return worldMap; } }
        public HeaderImage Header { get { return headerImage; } }
        public AreaList Area { get { return areaList; } }
        public DungeonList Dungeon { get { return dungeonList; } }
        public Preparation Preparation { get { return preparation; } }
        public Receiver Receiver { get { return receiver; } }
    }
}
