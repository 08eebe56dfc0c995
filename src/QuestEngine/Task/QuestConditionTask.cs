/*
 * Base class for quest conditions. It caches the agent's QuestState in state on init and returns
 * null without calling the base OnInit.
 */
using LegacyNodeCanvas;


namespace QuestEngine.Task
{
    /// <summary>
    /// クエスト用基底条件
    /// </summary>
    [Category("QuestEngine")]
    public abstract class QuestConditionTask : ConditionTask
    {
        protected QuestState state;


        protected override string OnInit()
        {
            state = ownerSystem.agent.GetComponent<QuestState>();
            return null;
        }
    }
}
