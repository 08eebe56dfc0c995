/*
 * Condition node that is false while the graph is in Standby. Otherwise it is true only when the
 * scene is neither enabled nor loading, the state FormationScene.SetEnable(false) leaves.
 */
using Nordatro;

namespace Formation.Task
{
    [ParadoxNotion.Design.Category("Maken/Formation")]
    public class ConditionStandby : NodeCanvas.Framework.ConditionTask
    {
        protected override string info
        {
            get
            {
                return "Active？";
            }
        }

        protected override bool OnCheck()
        {
            // 待機中は false
            if (FormationManager.State.IsStandby) { return false; }

            // true になった時、各SetActiveを処理する
            return !FormationManager.Scene.IsEnable && !FormationManager.Scene.IsLoad;
        }
    }
}
