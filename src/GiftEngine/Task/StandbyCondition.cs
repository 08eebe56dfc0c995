/*
 * FSM condition that is true when the FSM is not in Standby and the gift scene is neither enabled
 * nor loading, as after SetEnable(false) has cleared both flags.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace GiftEngine.Task
{
    [Category("Nordatro/Gift")]
    public class StandbyCondition : ConditionTask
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
            return GiftManager.State.IsStandby ? false : !(GiftManager.Scene.IsEnable || GiftManager.Scene.IsLoad);
        }
    }
}
