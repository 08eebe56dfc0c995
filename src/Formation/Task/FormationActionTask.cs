/*
 * Base for formation action nodes. On execute it points the front menu's back button at this
 * task's OnBack, so the task that started last owns back. Every subclass shown calls
 * base.OnExecute first.
 */
using Nordatro;

namespace Formation.Task
{
    [ParadoxNotion.Design.Category("Maken/Formation")]
    public abstract class FormationActionTask : NodeCanvas.Framework.ActionTask
    {
        protected override void OnExecute()
        {
            FormationManager.Front.Menu.SetBackAction(OnBack);
        }

        protected virtual void OnBack() { }
    }
}
