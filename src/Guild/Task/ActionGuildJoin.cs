/*
 * Joins the guild whose id is held in GuildManager.State.JoinGuildId. OnExecute shows the loading
 * overlay and creates the GuildJoin coroutine, OnUpdate advances it one step per call and ends the
 * action once it finishes, and OnStop hides the overlay. GuildJoin waits for the server reply,
 * then shows a confirm dialog whose close callback updates shared state. For an auto-join guild
 * the callback copies JoinGuildId into MyGuildId; for an application or an error it clears
 * JoinGuildId to 0.
 */
namespace Guild.Task
{
    using Model;
    using System.Collections;

    /// <summary>
    /// ギルド処理：ギルドへ加入します。
    /// </summary>
    /// <remarks>
    /// 単にギルドのIDを送信！
    /// </remarks>
    public class ActionGuildJoin : GuildActionTask
    {
        /// <summary>
        /// 実行中の処理
        /// </summary>
        private IEnumerator enumerator;

        /// <summary>
        /// 情報
        /// </summary>
        /// <value>The info.</value>
        protected override string info { get { return "Join"; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            // The overlay stays up for the whole request, and OnStop turns it off again.
            Nordatro.SceneFront.TryShowLoading(true);
            this.enumerator = GuildJoin();
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        protected override void OnUpdate()
        {
            // 次に処理する予約があれば。
            if (this.enumerator != null) if (!this.enumerator.MoveNext()) this.enumerator = null;

            // 全ての予約が完了しタスクを終了可能にする。
            if (this.enumerator == null) EndAction();
        }

        /// <summary>
        /// 処理終了
        /// </summary>
        protected override void OnStop()
        {
            Nordatro.SceneFront.TryShowLoading(false);
        }

        /// <summary>
        /// ギルドに加入する。
        /// </summary>
        private IEnumerator GuildJoin()
        {
            // The id is read when the coroutine first runs, so JoinGuildId must be set before this
            // task executes.
            int guildId = GuildManager.State.JoinGuildId;

            GuildJoinResult result = null;
            // The callback fills result, and the loop below yields once per step until it is
            // non-null, so a reply that never arrives keeps the task running.
            ApiCall.JoinGuild(guildId, res => result = res);
            while (result == null) yield return null;

            // An empty error_message means success. The guild's IsAutoJoin then decides whether
            // membership is immediate or only an application was filed.
            if (string.IsNullOrEmpty(result.error_message))
            {
                // 特に問題なし
                if (result.guild.IsAutoJoin())
                {
                    // 自動加入
                    string message = string.Format("[{0}]に加入しました", result.guild.name);
                    Nordatro.SceneFront.TryShowConfirm(message, JoinSuccess);
                }
                else
                {
                    // 申請成功
                    string message = string.Format("[{0}]へ加入申請しました", result.guild.name);
                    Nordatro.SceneFront.TryShowConfirm(message, JoinFinish);
                }
            }
            else
            {
                // 無事ではない。
                Nordatro.SceneFront.TryShowConfirm(result.error_message, JoinFinish);
            }
        }

        private void JoinFinish()
        {
            GuildManager.State.JoinGuildId = 0;
        }

        private void JoinSuccess()
        {
            // JoinGuildId is left as is here; only JoinFinish clears it.
            GuildManager.State.MyGuildId = GuildManager.State.JoinGuildId;
        }
    }
}
