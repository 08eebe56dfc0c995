using LegacyNodeCanvas;

namespace CollectionEngine.Task
{
    [Category("CollectionEngine")]
    public class CollectionActionTask : ActionTask
    {
        protected CollectionState state;

        protected override string OnInit()
        {
            // Every collection action gets the same CollectionState from the agent before it runs.
            state = ownerSystem.agent.GetComponent<CollectionState>();
            return null;
        }
    }
}
