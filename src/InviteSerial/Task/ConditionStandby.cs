/*
 * Condition that passes when the state machine is outside Standby while the scene is neither
 * enabled nor loading.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace InviteSerial.Task
{
    [Category("Maken/InviteSerial")]
    public class ConditionStandby : ConditionTask
    {
        protected override string info
        {
            get { return "Active？"; }
        }

        protected override bool OnCheck()
        {
            // Already in Standby never passes, so the condition does not fire again from there.
            if (InviteSerialManager.State.IsStandby)
                return false;

            return !(InviteSerialManager.Scene.IsEnable || InviteSerialManager.Scene.IsLoad);
        }
    }
}
