/*
 * FSM action that waits between automatic reloads: it sets a realtime deadline from
 * AutoReloadInterval, at least one second away, and ends once that deadline passes or ForceReload
 * is set.
 */
using UnityEngine;

namespace LogChatEngine.Task
{
    public class ActionInterval : LogChatActionTask
    {
        private float reloadTime;

        protected override string info { get { return "Interval"; } }

        protected override void OnExecute()
        {
            float reload = Mathf.Max(1.0f, ChatManager.Instance.AutoReloadInterval);

            reloadTime = Time.realtimeSinceStartup + reload;
        }

        protected override void OnUpdate()
        {
            if (ChatManager.Instance.ForceReload)
                EndAction();

            if (reloadTime < Time.realtimeSinceStartup)
                EndAction();
        }
    }
}
