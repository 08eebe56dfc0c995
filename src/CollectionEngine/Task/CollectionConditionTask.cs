/*
 * Base for collection conditions: on init it caches the agent's CollectionState in state, so
 * subclasses such as StandbyCondition can read it.
 */
using LegacyNodeCanvas;

namespace CollectionEngine.Task
{
    /// <summary>
    /// 図鑑Behaviour用Conditionのベース
    /// </summary>
    [Category("CollectionEngine")]
    public abstract class CollectionConditionTask : ConditionTask
    {
        protected CollectionState state;

        protected override string OnInit()
        {
            state = ownerSystem.agent.GetComponent<CollectionState>();
            return null;
        }
    }
}
