/*
 * Shows the guild member list. Load shows the loading overlay, fetches the members of MyGuild's
 * guild from the server, stores them and swaps the room UI for the member UI. Load is stepped by
 * OnUpdate, and OnStop then hides the overlay. Show hides the role UI and shows the member UI
 * again, ending at once. Backing out of Show sets RoomState to None.
 */
using Data = Nordatro.Data;

namespace Guild.Task
{
    using Actor2D;
    using Global.UI;
    using Nordatro;
    using Model;
    using System.Collections;

    /// <summary>
    /// ギルド処理：室内メンバー一覧です。
    /// </summary>
    public class ActionRoomMember : GuildActionTask
    {
        /// <summary>
        /// 実行タイプ
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// 情報を読み込みます。
            /// </summary>
            Load = 0,

            /// <summary>
            /// 表示させます。
            /// </summary>
            Show = 1,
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
        protected override string info { get { return "Member" + this.type; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            if (this.type == Type.Load)
            {
                Nordatro.SceneFront.TryShowLoading(true);
                this.enumerator = LoadMember();
            }
            if (this.type == Type.Show)
            {
                ShowMember();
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
        /// 処理終了
        /// </summary>
        protected override void OnStop()
        {
            // Only Load turned the overlay on, so only Load hides it.
            if (this.type == Type.Load)
            {
                Nordatro.SceneFront.TryShowLoading(false);
            }
        }

        /// <summary>
        /// 一つ戻る。
        /// </summary>
        protected override void OnBack()
        {
            if (this.type == Type.Show)
            {
                GuildManager.State.RoomState = RoomState.None;
            }
        }

        private IEnumerator LoadMember()
        {
            // MyGuild's guild_detail must be loaded so the guild id for the request can be read.
            Model.Guild guild = GuildManager.Data.MyGuild.guild_detail.guild;
            Model.GuildUserList list = null;
            ApiCall.GetGuildUsers(guild.id, res => list = res);
            while (list == null) yield return null;

            // The list is stored before the member UI's Setup runs.
            GuildManager.Data.SetGuildUserList(list);

            GuildManager.Front.Menu.SetPathName("ギルドメンバー");

            // The room UI is switched off only after the reply arrives, so it stays visible while
            // the request is pending.
            GuildManager.UI.Room.SetActive(false);
            GuildManager.UI.GuildMember.SetActive(true);
            GuildManager.UI.GuildMember.Setup();

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
            {
                manager.HeaderText.SetTips(Data.HeaderTips.GuildMemberList);
            });
        }

        private void ShowMember()
        {
            // This reverses ActionGuildRole's RoleList, which turns GuildMember off and GuildRole
            // on.
            GuildManager.UI.GuildRole.SetActive(false);
            GuildManager.UI.GuildMember.SetActive(true);
        }
    }
}
