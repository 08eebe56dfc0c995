/*
 * Idle action for the displayed screen; it starts nothing and never calls EndAction itself.
 */
namespace JobStatus.Task
{
    /// <summary>
    /// 表示中.
    /// </summary>
    public class ActionShow : CustomAcrionTask
    {
        protected override string info { get { return "Show"; } }

        protected override void OnExecute()
        {
        }
    }
}
