/*
 * Condition that passes when the hospital scene is neither enabled nor loading, sending the FSM
 * back toward standby.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Hospital.Task
{
    /// <summary>
    /// 待機中かを見る
    /// </summary>
    public class ConditionStandby : HospitalConditionTask
    {
        protected override string info
        {
            get { return "Active？"; }
        }

        protected override bool OnCheck()
        {
            // stateはactionで勝手に戻るので、入れとくと便利
            if (HospitalManager.State.IsStandby)
            {
                // Already in Standby returns false, so the transition does not fire again.
                return false;
            }

            return !(HospitalManager.Scene.IsEnable || HospitalManager.Scene.IsLoad);
        }
    }
}
