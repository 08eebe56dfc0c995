/*
 * True when the state machine is not already in Standby and the scene is neither enabled nor
 * loading, which is when it should return to standby.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Global.UI;

namespace Supply.Task
{
    [Category("Maken/Supply")]
    public class ConditionStandby : ConditionTask
    {
        protected override string info
        {
            get { return "Active？"; }
        }

        protected override bool OnCheck()
        {
            if (SupplyManager.State.IsStandby) return false;
            return !(SupplyManager.Scene.IsEnable || SupplyManager.Scene.IsLoad);
        }
    }
}
