/*
 * Serves as the base for wave actions, caching the agent's SceneState during initialization so
 * that derived tasks can read it through state.
 */
using LegacyNodeCanvas;

namespace BattleEngine.Task.Wave
{
    [Category("BattleEngine/Wave")]
    public abstract class WaveActionTask : ActionTask
    {
        protected SceneState state;

        protected WaveActionTask()
        {
        }

        protected override string OnInit()
        {
            this.state = ownerSystem.agent.GetComponent<SceneState>();
            return base.OnInit();
        }
    }
}
