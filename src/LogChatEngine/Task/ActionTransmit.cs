/*
 * FSM action that sends queued chat messages one at a time. Each update either advances the
 * running send coroutine or, when none is running, takes the oldest message in
 * ChatManager.PostMessages and starts the coroutine for its channel. A message is dequeued only
 * after its coroutine finishes, so PostMessage and IsTransmission stay set for the whole request.
 * Each send waits for the API callback, resets the channel canvas position and then either
 * requests a reload or shows a warning.
 */
using System.Collections;

namespace LogChatEngine.Task
{
    public class ActionTransmit : LogChatActionTask
    {
        protected override string info { get { return "Transmit"; } }

        private IEnumerator enumerator;

        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                    ChatManager.Instance.ClearPostMessage();
                }

                // Returning here means a new message is never peeked until the previous one has
                // been dequeued.
                return;
            }

            if (ChatManager.Instance.PostMessage == null)
                return;

            PostMessage message = ChatManager.Instance.PostMessage;

            switch (message.type)
            {
                case ChatType.World:    enumerator = PostWorldMessage(message);    break;
                case ChatType.Area:     enumerator = PostAreaMessage(message);     break;
                case ChatType.Guild:    enumerator = PostGuildMessage(message);    break;
                case ChatType.Spell:    enumerator = PostSpellMessage(message);    break;
                case ChatType.Question: enumerator = PostQuestionMessage(message); break;
                // Notice and any other channel cannot be posted to, so such messages are dropped
                // at once instead of blocking the queue.
                default:                ChatManager.Instance.ClearPostMessage();   break;
            }
        }

        private IEnumerator PostWorldMessage(PostMessage message)
        {
            Model.PostMessageResult result = null;

            ApiCall.PostShoutMessage(message.body, data => result = data);

            while (result == null)
                yield return null;

            ChatManager.WorldCanvas.ResetPosition();

            PostResult(result);
        }

        private IEnumerator PostAreaMessage(PostMessage message)
        {
            Model.PostMessageResult result = null;

            ApiCall.PostMessage(message.sendId, message.body, data => result = data);

            while (result == null)
                yield return null;

            ChatManager.AreaCanvas.ResetPosition();

            PostResult(result);
        }

        private IEnumerator PostGuildMessage(PostMessage message)
        {
            Model.PostMessageResult result = null;

            ApiCall.PostGuildMessage(message.sendId, message.body, data => result = data);

            while (result == null)
                yield return null;

            ChatManager.GuildCanvas.ResetPosition();

            PostResult(result);
        }

        private IEnumerator PostSpellMessage(PostMessage message)
        {
            Model.PostMessageResult result = null;

            // The spell post takes the body before sendId, unlike the area and guild posts.
            ApiCall.PostSerialMessage(message.body, message.sendId, data => result = data);

            while (result == null)
                yield return null;

            ChatManager.SpellCanvas.ResetPosition();

            PostResult(result);
        }

        private IEnumerator PostQuestionMessage(PostMessage message)
        {
            Model.PostMessageResult result = null;

            ApiCall.PostQuestionMessage(message.body, data => result = data);

            while (result == null)
                yield return null;

            ChatManager.QuestionCanvas.ResetPosition();

            PostResult(result);
        }

        private void PostResult(Model.PostMessageResult result)
        {
            // An empty error_reason counts as success; ForceReload ends the current ActionInterval
            // wait so the channel is fetched again with the new message.
            if (string.IsNullOrEmpty(result.error_reason))
            {
                ChatManager.Instance.ForceReload = true;
            }
            else
            {
                // On a rejected post, a confirmation with an empty callback is shown, loading is
                // hidden, and no reload is requested.
                Nordatro.SceneFront.TryShowConfirm("不適切と思われる内容を検知しました", () => {});
                Nordatro.SceneFront.TryShowLoading(false, true);
            }
        }
    }
}
