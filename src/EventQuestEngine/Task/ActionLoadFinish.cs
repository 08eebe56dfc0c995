/*
 * Task node that tells the event quest scene its loading is done, then keeps running each update
 * until the scene reports it is enabled, and only then ends.
 */
using Nordatro;

namespace EventQuestEngine.Task
{
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;

    public class ActionLoadFinish : EventQuestActionTask
    {
        protected override string info { get { return "LoadFinish"; } }

        protected override void OnExecute()
        {
            base.OnExecute();
            SingletonMonoBehaviour<EventQuestScene>.Instance.LoadFinish();
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<EventQuestScene>.Instance.IsEnable)
            {
                EndAction();
            }
        }
    }
}
