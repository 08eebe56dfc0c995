/*
 * Reports true once the story has been deactivated by Close or Skip, except while the state
 * machine is in the Standby or Close state.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Story.Task
{
    [Category("Maken/Story")]
    public class ConditionActive : ConditionTask
    {
        protected override string info { get { return "Active?"; } }

        protected override bool OnCheck()
        {
            string state = StoryManager.FSM.currentStateName;
            if (state == "Standby" || state == "Close")
                return false;
            return !StoryManager.IsActive;
        }
    }
}
