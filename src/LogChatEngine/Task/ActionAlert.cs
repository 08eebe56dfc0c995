/*
 * Reports the message held in ChatManager.Instance.AlertMessageGID, if there is one. With no id,
 * the task ends at once. Otherwise it ends after the report response clears the id and shows the
 * alert confirm.
 */
using Model;
using Note.UI;

namespace LogChatEngine.Task {
    /// <summary>
    /// アラートメッセージ.
    /// </summary>
    public class ActionAlert : LogChatActionTask {

        protected override string info {
            get {
                return "AlertMessage";
            }
        }

        protected override void OnExecute() {
            
            if (string.IsNullOrEmpty(ChatManager.Instance.AlertMessageGID)) {
                
                EndAction(true);
                
            } else {
                ApiCall.ReportMessage(
                    ChatManager.Instance.AlertMessageGID, AlertResult
                );
            }
        }

        private void AlertResult(EmptyResponse empty) {

            // Clearing the id makes the next run of this task end at once.
            ChatManager.Instance.AlertMessageGID = null;

            ChatManager.Front.AlertConfirm.Show();

            EndAction(true);
        }
    }
}
