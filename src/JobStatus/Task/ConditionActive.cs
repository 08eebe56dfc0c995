/*
 * Reports a close request: true only when the state machine is in a state other than Standby or
 * Close and IsActive has been lowered by StatusManager.Close.
 */
namespace JobStatus.Task
{
    using ParadoxNotion.Design;
    using NodeCanvas.Framework;

    /// <summary>
    /// ステータス画面の終了要求を調べる.
    /// </summary>
    [Category("Maken/JobStatus")]
    public class ConditionActive : ConditionTask
    {
        protected override string info { get { return "Active?"; } }

        protected override bool OnCheck()
        {
            // ステータス画面が表示されていない.
            var stateName = StatusManager.FSM.currentStateName;
            if (stateName == "Standby" || stateName == "Close")
                return false;

            return !StatusManager.IsActive;
        }
    }
}
