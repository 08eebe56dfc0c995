/*
 * Handles guild invites sent to the player in two steps chosen by type. Load fetches the invite
 * list from the server into GuildManager.Data, and List shows the join-list UI. Load runs as a
 * coroutine stepped by OnUpdate. List does its work at once, so its first OnUpdate ends the
 * action. Backing out of List resets PortalState to None.
 */
namespace Guild.Task
{
    using System.Collections;
    using Model;

    /// <summary>
    /// ギルド処理：ギルドからのオファーです。
    /// </summary>
    public class ActionGuildRecruit : GuildActionTask
    {
        /// <summary>
        /// 実行タイプ
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// ギルドからのオファーを読み込みます。
            /// </summary>
            Load = 0,
            /// <summary>
            /// ギルドからのオファーを表示させます。
            /// </summary>
            List = 1,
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
        protected override string info { get { return "Recruit" + this.type; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            // The two checks are independent ifs. A type other than Load or List starts nothing,
            // and the action ends on its first update.
            if (this.type == Type.Load)
            {
                Nordatro.SceneFront.TryShowLoading(true);
                this.enumerator = LoadRecruit();
            }
            if (this.type == Type.List)
            {
                Nordatro.SceneFront.TryShowLoading(false);
                ListRecruit();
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

        /// <summary>
        /// 一つ戻る。
        /// </summary>
        protected override void OnBack()
        {
            if (this.type == Type.List)
            {
                GuildManager.State.PortalState = PortalState.None;
            }
        }

        /// <summary>
        /// 勧誘の一覧を取得します。
        /// </summary>
        /// <returns>The recruit.</returns>
        private IEnumerator LoadRecruit()
        {
            GuildInviteList list = null;
            // The loop below yields until the callback assigns list, and only then is the list
            // stored with SetGuildInvite.
            ApiCall.GetGuildInvites(res => list = res);
            while (list == null) yield return null;

            GuildManager.Data.SetGuildInvite(list);
        }

        private void ListRecruit()
        {
            // JoinGuildId is cleared so the list opens with no guild selected for joining.
            GuildManager.State.JoinGuildId = 0;
            GuildManager.Front.Menu.SetPathName("あなたへの勧誘");

            GuildManager.UI.GuildJoinList.SetActive(true);
            GuildManager.UI.GuildJoinList.Setup();
        }
    }
}
