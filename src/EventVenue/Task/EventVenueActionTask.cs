/*
 * Base for venue tasks: on each execute it points the UI's back action at the task's OnBack, which
 * does nothing unless overridden.
 */
using Nordatro;

namespace EventVenue.Task
{
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;

    [Category("Maken/EventVenue")]
    public abstract class EventVenueActionTask : ActionTask
    {
        protected override void OnExecute()
        {
            EventVenueManager.UI.SetBackAction(OnBack);
        }

        protected virtual void OnBack()
        { }
    }
}
