/*
 * Empty task whose execute and stop do nothing; its label reads Show.
 */
namespace Story.Task
{
    public class ActionCover : CustomAcrionTask
    {
        public enum Type { Show, Hide }

        protected override string info { get { return "Show"; } }

        protected override void OnExecute()
        {
        }
        protected override void OnStop()
        {
        }
    }
}
