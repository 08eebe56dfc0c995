using LegacyNodeCanvas;

namespace CollectionEngine.Task
{
    [Category("CollectionEngine")]
    public class CollectionActionTask : ActionTask
    {
        protected CollectionState state;

        /// <summary>The scene state's WeaponListUpdate: the depot list is to be built again.</summary>
        protected bool WeaponListUpdate { get { return state.WeaponListUpdate; } set { state.WeaponListUpdate = value; } }

        protected override string OnInit()
        {
            // Every collection action gets the same CollectionState from the agent before it runs.
            state = ownerSystem.agent.GetComponent<CollectionState>();
            return null;
        }
    }
}
