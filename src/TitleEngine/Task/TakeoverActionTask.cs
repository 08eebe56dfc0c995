/*
 * Base class for takeover actions that keeps the entered user key and password in the graph
 * blackboard under "UserKey" and "UserPass", so every task on that blackboard sees the same
 * values.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace TitleEngine.Task
{
    [Category("Maken/Takeover")]
    public abstract class TakeoverActionTask : ActionTask
    {
        protected string UserKey
        {
            get { return blackboard.GetValue<string>("UserKey"); }
            set { blackboard.SetValue("UserKey", value); }
        }

        protected string UserPass
        {
            get { return blackboard.GetValue<string>("UserPass"); }
            set { blackboard.SetValue("UserPass", value); }
        }
    }
}
