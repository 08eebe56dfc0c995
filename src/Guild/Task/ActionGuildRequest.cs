/*
 * Drives posting to the recruitment board in three steps picked by type. Reset clears guild state
 * and sets GuildPlanType to the default plan type's id, Menu shows the request UI, and Write sends
 * the chosen plan type to the server and stores the result. Write runs as a coroutine stepped by
 * OnUpdate. Reset and Menu finish immediately, so the action ends on its first update. PortalState
 * links the steps: backing out of Menu sets it to None, and a finished Write sets it to Request.
 */
namespace Guild.Task
{
    using Model;
    using System.Collections;

    /// <summary>
    /// ギルド処理：勧誘書き込みです。
    /// </summary>
    public class ActionGuildRequest : GuildActionTask
    {
        /// <summary>
        /// 実行タイプ
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// 情報をリセットします。
            /// </summary>
            Reset = 0,
            /// <summary>
            /// 準備メニューを表示させます。
            /// </summary>
            Menu = 1,
            /// <summary>
            /// 書き込みます。
            /// </summary>
            Write = 2,
        }

        /// <summary>
        /// 実行するコマンド
        /// </summary>
        public Type type;

        /// <summary>
        /// 実行中の処理
        /// </summary>
        private IEnumerator enumerator;

        /// <summary>
        /// 情報
        /// </summary>
        /// <value>The info.</value>
        protected override string info { get { return "Request" + this.type; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            if (this.type == Type.Reset)
            {
                ResetRequest();
            }
            if (this.type == Type.Menu)
            {
                Nordatro.SceneFront.TryShowLoading(false);
                MenuRequest();
            }
            if (this.type == Type.Write)
            {
                Nordatro.SceneFront.TryShowLoading(true);
                this.enumerator = WriteRequest();
            }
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

        protected override void OnBack()
        {
            // Close returns whether the request UI actually closed. PortalState returns to None
            // only in that case; otherwise the board state is kept.
            if (this.type == Type.Menu)
            {
                // 勧誘書きが閉じたなら
                if (GuildManager.UI.GuildRequest.Close()) GuildManager.State.PortalState = PortalState.None;
            }
        }

        /// <summary>
        /// 勧誘書きをリセットします。
        /// </summary>
        public void ResetRequest()
        {
            GuildManager.State.ResetGuild();

            // Whatever ResetGuild leaves in GuildPlanType is replaced by the id of the default
            // plan type from GuildManager.Data.
            var type = GuildManager.Data.DefaultGuildPlanType();
            GuildManager.State.GuildPlanType = type.id;
        }

        /// <summary>
        /// 準備メニューを表示させます。
        /// </summary>
        public void MenuRequest()
        {
            GuildManager.Front.Menu.SetPathName("勧誘掲示板");

            GuildManager.UI.GuildRequest.SetActive(true);
            GuildManager.UI.GuildRequest.Setup();
        }

        /// <summary>
        /// 書き込みを行います。
        /// </summary>
        private IEnumerator WriteRequest()
        {
            // The stored int is cast to ApiCall.GuildPlanType for the request, so it must hold a
            // value of that enum.
            int type = GuildManager.State.GuildPlanType;

            GuildWaitForInviteResult result = null;
            ApiCall.WaitForGuildInvite((ApiCall.GuildPlanType)type, res => result = res);
            while (result == null) yield return null;

            GuildManager.Data.SetInviteResult(result);
            // The confirm is shown and PortalState becomes Request only after SetInviteResult has
            // stored the reply.
            Nordatro.SceneFront.TryShowConfirm("掲示板に書き込みました。", null);
            GuildManager.State.PortalState = PortalState.Request;
        }
    }
}
