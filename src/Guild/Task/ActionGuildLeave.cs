namespace Guild.Task
{
    using Model;
    using System.Collections;

    /// <summary>
    /// ギルド処理：ギルドから離脱します。
    /// </summary>
    public class ActionGuildLeave : GuildActionTask
    {
        /// <summary>
        /// 実行中の処理
        /// </summary>
        private IEnumerator enumerator;

        /// <summary>
        /// 情報
        /// </summary>
        /// <value>The info.</value>
        protected override string info { get { return "Leave"; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            // Unlike Join, this task never hides the loading overlay in OnStop.
            Nordatro.SceneFront.TryShowLoading(true);
            this.enumerator = GuildLeave();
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
            // MyGuildId is cleared when the task stops, regardless of what the server replied.
            GuildManager.State.MyGuildId = 0;
        }

        /// <summary>
        /// ギルドから脱退する。
        /// </summary>
        /// <returns>The guild leave.</returns>
        private IEnumerator GuildLeave()
        {
            // The guild sent is the pending JoinGuildId, not MyGuildId, so the caller must set
            // JoinGuildId to the guild being left.
            int guildId = GuildManager.State.JoinGuildId;

            GuildResult result = null;
            // The reply is awaited; an error message in it is shown, as Join and Create do.
            ApiCall.LeaveGuild(guildId, res => result = res);
            while (result == null) yield return null;

            // 無事ではない。
            if (!string.IsNullOrEmpty(result.error_message)) Nordatro.SceneFront.TryShowConfirm(result.error_message, null);
        }
    }
}
