namespace Story.Task
{
    /// <summary>
    /// Empty placeholder task.
    /// </summary>
    public class ActionShow : CustomAcrionTask
    {
        protected override string info { get { return "Show"; } }

        protected override void OnExecute()
        {
        }
        protected override void OnStop()
        {
        }
    }
}
