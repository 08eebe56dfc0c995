/*
 * Changes a guild member's role. List hides the member UI and shows the role UI. Change asks the
 * player to confirm, sends the new role for State.UserId in guild State.MyGuildId, and stores the
 * updated member list. Both steps work through shared selection state in GuildManager.State:
 * UserId names the member and RoleId names the role. After a Change, whether cancelled or
 * completed, RoleId is set back to -100.
 */
namespace Guild.Task
{
    using Model;
    using System.Collections;

    /// <summary>
    /// ギルド処理：ギルドのメンバー役職変更を行います。
    /// </summary>
    public class ActionGuildRole : GuildActionTask
    {
        /// <summary>
        /// 実行タイプ
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// 役職者一覧
            /// </summary>
            List = 0,
            /// <summary>
            /// 役職設定変更する。
            /// </summary>
            Change = 1,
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
        protected override string info { get { return "Role" + this.type; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            if (this.type == Type.List)
            {
                RoleList();
            }
            if (this.type == Type.Change)
            {
                // Change shows no loading overlay here. RoleChange shows it only after the player
                // confirms and hides it again when the reply arrives.
                this.enumerator = RoleChange();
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
        /// Backing out of the role list sets UserId to 0, so no member stays selected.
        /// </summary>
        protected override void OnBack()
        {
            // ユーザー未選択に戻す。
            if (this.type == Type.List) GuildManager.State.UserId = 0;
        }

        private void RoleList()
        {
            GuildManager.UI.GuildMember.SetActive(false);
            GuildManager.Front.Menu.SetPathName("役職設定");

            GuildManager.UI.GuildRole.SetActive(true);
            GuildManager.UI.GuildRole.Setup();
        }

        private IEnumerator RoleChange()
        {
            int userId = GuildManager.State.UserId;
            GuildUser gUser = GuildManager.Data.GetGuildUser(userId);
            int roleId = GuildManager.State.RoleId;
            Guild_Role gRole = GuildManager.Data.GetGuildRole(roleId);

            string message = gUser.user.name;
            // The role kind picks the wording. IsNone means the current role is released,
            // IsMemberRemove uses the role's own name as the verb, and any other role is an
            // appointment to that role.
            if (gRole.IsNone())
                message += "の役職を解放しますか？";
            else if (gRole.IsMemberRemove())
                message += "を" + (gRole.name) + "しますか？";
            else
                message += "を" + (gRole.name) + "に任命しますか？";

            bool? confirm = null;
            // The select callback sets confirm to true or false. The nullable bool stays null
            // until the player answers, and the loop waits on that.
            Nordatro.SceneFront.TryShowSelect(message, string.Empty, flag => confirm = flag);
            while (confirm == null) yield return null;

            // On cancel only RoleId is reset. UserId keeps the chosen member, and nothing is sent.
            if (confirm == false)
            {
                GuildManager.State.RoleId = -100;
                yield break;
            }

            Nordatro.SceneFront.TryShowLoading(true);

            int guildId = GuildManager.State.MyGuildId;
            GuildUpdateRoleResult result = null;
            ApiCall.UpdateGuildUserRole(guildId, userId, roleId, res => result = res);
            while (result == null) yield return null;

            Nordatro.SceneFront.TryShowLoading(false);
            // The reply's guild_user replaces the cached member list of MyGuild, so later reads
            // see the updated roles.
            GuildManager.Data.MyGuild.guild_user = result.guild_user;

            message = gUser.user.name;
            // The result message reuses the same three-way choice, in past tense.
            if (gRole.IsNone())
                message += "の役職を解放しました";
            else if (gRole.IsMemberRemove())
                message += "を" + (gRole.name) + "しました";
            else
                message += "を" + (gRole.name) + "に任命しました";

            Nordatro.SceneFront.TryShowConfirm(message, null);
            // Both selections are cleared only after the result confirm has been shown.
            GuildManager.State.UserId = 0;
            GuildManager.State.RoleId = -100;
        }
    }
}
