/*
 * Base class for the weapon-lost tasks; it caches the agent's SceneState, whose LostIndex they
 * share to walk through the lost players.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Lost
{
    /// <summary>
    /// 撤退アクションの基底クラス
    /// </summary>
    [Category("BattleEngine/Lost")]
    public abstract class LostActionTask : ActionTask
    {
        protected SceneState state;
        protected override string OnInit()
        {
            state = ownerSystem.agent.GetComponent<SceneState>();
            return null;
        }
    }
}
