/*
 * Base class for quest actions. On init it caches the agent's QuestState component in state. It
 * also offers helpers that send StateEventKey events by name and that switch the quest UI between
 * the area list, dungeon list and preparation screens. The three Active methods only toggle
 * visibility, blur and titles; they do not fill the lists.
 */
using LegacyNodeCanvas;


namespace QuestEngine.Task
{
    /// <summary>
    /// クエスト用基底アクション
    /// </summary>
    [Category("QuestEngine")]
    public abstract class QuestActionTask : ActionTask
    {
        protected QuestState state;
        
        
        /// <summary>
        /// state stays null if the agent has no QuestState component.
        /// </summary>
        protected override string OnInit()
        {
            state = ownerSystem.agent.GetComponent<QuestState>();
            return base.OnInit();
        }

        
        /// <summary>
        /// イベントを送信
        /// </summary>
        public void SendEvent(StateEventKey key)
        {
            // The enum name is the string that ConditionEvent compares against, so renaming an
            // enum member changes which conditions fire.
            SendEvent(key.ToString());
        }


        /// <summary>
        /// エリア一覧表示
        /// </summary>
        public void ActiveArea()
        {
            QuestScene.UI.TopicPath.SetActive(true);
            QuestScene.UI.TopicPath.SetText("メインストーリー");
            QuestScene.UI.WorldMap.SetActive(true);
            QuestScene.UI.WorldMap.SetBlur(false);
            QuestScene.UI.Header.SetActive(false);
            QuestScene.UI.Area.SetActive(true);
            QuestScene.UI.Dungeon.SetActive(false);
        }


        /// <summary>
        /// ダンジョン一覧表示
        /// </summary>
        public void ActiveDungeon()
        {
            // The title comes from the selected area's name, so an area must be selected in scene
            // data before this is called.
            var userArea = QuestScene.Data.SelectUserArea;

            QuestScene.UI.TopicPath.SetActive(true);
            QuestScene.UI.TopicPath.SetText(userArea.area.name);
            QuestScene.UI.WorldMap.SetActive(true);
            QuestScene.UI.WorldMap.SetBlur(true);
            QuestScene.UI.Header.SetActive(true);
            QuestScene.UI.Dungeon.SetActive(true);
            QuestScene.UI.Area.SetActive(false);
            QuestScene.UI.Preparation.SetActive(false);
        }


        /// <summary>
        /// 準備一覧表示
        /// </summary>
        public void ActivePreparation()
        {
            // Only the title, dungeon list and preparation panel change here; WorldMap, Header and
            // Area keep whatever state they had.
            var userQuest = QuestScene.Data.SelectUserQuest;

            QuestScene.UI.TopicPath.SetActive(true);
            QuestScene.UI.TopicPath.SetText(userQuest.quest.name);
            QuestScene.UI.Dungeon.SetActive(false);
            QuestScene.UI.Preparation.SetActive(true);
        }
    }
}
