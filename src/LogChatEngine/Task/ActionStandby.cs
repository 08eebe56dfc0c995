/*
 * FSM action for the collapsed chat: it marks the manager as Standby at once, steps the UI's
 * HideChatView coroutine once per frame, and when that finishes calls SetCurrentType(Standby), so
 * tabs, drag handlers and canvases switch off only after the hide has run. While the action runs,
 * the global one-line log is shown; OnStop hides it again and reactivates the chat UI.
 */
using System.Collections;

namespace LogChatEngine.Task
{
    public class ActionStandby : LogChatActionTask
    {
        protected override string info { get { return "Standby"; } }

        private IEnumerator hideChitView;

        protected override void OnExecute()
        {
            ChatManager.Instance.CurrentType = ChatType.Standby;

            hideChitView = ChatManager.UI.HideChatView();

            ChatManager.UI.SetArea(null);

            Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(
                manager => manager.OneLineLog.SetShowLog(true));
        }

        protected override void OnUpdate()
        {
            if (hideChitView != null)
                if (!hideChitView.MoveNext())
                {
                    ChatManager.Instance.SetCurrentType(ChatType.Standby);

                    hideChitView = null;
                }
        }

        protected override void OnStop()
        {
            hideChitView = null;

            ChatManager.UI.SetActive(true);

            Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(
                manager => manager.OneLineLog.SetShowLog(false));
        }
    }
}
