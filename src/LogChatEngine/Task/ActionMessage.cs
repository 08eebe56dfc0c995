/*
 * Sends queued chat posts, one per run of the task. Each run dequeues one PostMessage, sends it
 * through the API call for its chat type, and on the result either requests a reload or shows a
 * content warning. FinishAction then ends the task, passing whether the queue is empty.
 * IsTransmission is set when a post starts and cleared in OnStop.
 */
using System;

using Model;

namespace LogChatEngine.Task {
    /// <summary>
    /// メッセージ発行.
    /// </summary>
    public class ActionMessage : LogChatActionTask {

        protected override string info {
            get {
                return "PostMessage";
            }
        }

        protected override void OnExecute() {
            
            if (0 < ChatManager.Instance.PostMessages.Count) {

                PostMessage();
                
            } else {
                FinishAction();
            }
        }

        protected override void OnStop() {
            ChatManager.Instance.IsTransmission = false;
        }

        private void PostMessage() {

            ChatManager.Instance.IsTransmission = true;

            // The message is dequeued before dispatch, so a message of an unhandled type is
            // dropped and the task finishes.
            var message = ChatManager.Instance.PostMessages.Dequeue();

            switch (message.type) {
                // The three world channels map to numbers 1, 2 and 3 for PostWorldMessage.
                case ChatType.World: {
                    PostWorldMessage(1, message);
                    break;
                }
                case ChatType.World2: {
                    PostWorldMessage(2, message);
                    break;
                }
                case ChatType.World3: {
                    PostWorldMessage(3, message);
                    break;
                }
                case ChatType.Area: {
                    PostAreaMessage(message);
                    break;
                }
                case ChatType.Guild: {
                    PostGuildMessage(message);
                    break;
                }
                case ChatType.Spell: {
                    PostSpellMessage(message);
                    break;
                }
                case ChatType.Question: {
                    PostQuestionMessage(message);
                    break;
                }
                default: {
                    FinishAction();
                    break;
                }
            }
        }

        private void PostWorldMessage(int number, PostMessage message) {

            ApiCall.PostWorldMessage(number, message.body, PostResult);
        }

        private void PostAreaMessage(PostMessage message) {

            ApiCall.PostMessage(message.sendId, message.body, PostResult);
        }

        private void PostGuildMessage(PostMessage message) {

            // A serial above 0 selects the serial variant of the guild post.
            if (0 < message.serial) {
                ApiCall.PostSerialMessageToGuild(
                    message.sendId, message.body, message.serial, PostResult
                );
            } else {
                ApiCall.PostGuildMessage(
                    message.sendId, message.body, PostResult
                );
            }
        }

        private void PostSpellMessage(PostMessage message) {

            ApiCall.PostSerialMessage(message.body, message.serial, PostResult);
        }
        
        private void PostQuestionMessage(PostMessage message) {

            ApiCall.PostQuestionMessage(message.body, PostResult);
        }

        private void PostResult(PostMessageResult result) {

            // An empty error_reason means success and sets ForceReload. Otherwise loading is
            // hidden and the warning confirm calls FinishAction when it is dismissed, so the task
            // ends only after the user closes it.
            if (string.IsNullOrEmpty(result.error_reason)) {

                ChatManager.Instance.ForceReload = true;
                
                FinishAction();
                
            } else {
                Nordatro.SceneFront.TryShowLoading(false, true);
                    
                Nordatro.SceneFront.TryShowConfirm(
                    "不適切と思われる内容を検知しました", FinishAction
                );
            }
        }

        private void FinishAction() {

            // EndAction receives true only when no posts remain queued.
            EndAction(ChatManager.Instance.PostMessages.Count == 0);
        }
    }
}
