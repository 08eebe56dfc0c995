/*
 * Ends as soon as it starts, so this step passes straight through with no work of its own.
 */
namespace BattleEngine.Task.Scene
{
    using CodeStage.AntiCheat.ObscuredTypes;
    using UnityEngine;
    using Menu;
    using Model;
    using UI;

    public class ActionMultiRetreat : BattleActionTask
    {
        protected override string info { get { return "MultiRetreat"; } }

        protected override void OnExecute()
        {
            EndAction();
        }
    }
}
