/*
 * FSM action that returns the chat to its closed state: it hides the chat UI, input field and
 * front dialogs, clears the area label, switches to Standby, and then ends on its first update.
 */
namespace LogChatEngine.Task
{
    public class ActionInit : LogChatActionTask
    {
        protected override string info { get { return "Init"; } }

        protected override void OnExecute()
        {
            ChatManager.UI.SetActive(false);
            ChatManager.UI.SetArea(null);
            ChatManager.UI.Input.SetActive(false);

            ChatManager.Front.Receiver.SetActive(false);
            ChatManager.Front.SpellConfirm.SetActive(false);

            ChatManager.Instance.SetCurrentType(ChatType.Standby);
        }

        protected override void OnUpdate()
        {
            EndAction();
        }
    }
}
