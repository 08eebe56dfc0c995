/*
 * Runs member recruiting from inside the guild room. Load fetches the players waiting for an
 * invite, stores them, loads a shuffled recruit character and swaps the room UI for the recruit
 * UI. List refreshes that UI. Invite sends an invite to the player in State.UserId and locks that
 * entry. Load and Invite show the loading overlay and run as coroutines stepped by OnUpdate, and
 * OnStop hides the overlay again. List ends at once. Backing out of List sets RoomState to None.
 */
using Data = Nordatro.Data;

namespace Guild.Task
{
    using System.Collections;
    using Model;
    using Nordatro;

    /// <summary>
    /// ギルド処理：室内のメンバー勧誘です。
    /// </summary>
    public class ActionRoomRecruit : GuildActionTask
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
            /// 勧誘の一覧を表示させます。
            /// </summary>
            List = 1,
            /// <summary>
            /// ギルドに勧誘の招待状を送信します。
            /// </summary>
            Invite = 2,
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

            if (this.type == Type.Load)
            {
                Nordatro.SceneFront.TryShowLoading(true);
                this.enumerator = LoadRecruit();
            }
            if (this.type == Type.List)
            {
                ListRecruit();
            }
            if (this.type == Type.Invite)
            {
                // Invite shows the loading overlay during the server call; OnStop hides it again.
                Nordatro.SceneFront.TryShowLoading(true);
                this.enumerator = InviteRecruit();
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
            if (this.type == Type.Load || this.type == Type.Invite)
            {
                Nordatro.SceneFront.TryShowLoading(false);
            }
        }

        /// <summary>
        /// 一つ戻る。
        /// </summary>
        protected override void OnBack()
        {
            if (this.type == Type.List)
            {
                GuildManager.State.RoomState = RoomState.None;
            }
        }

        private IEnumerator LoadRecruit()
        {
            Model.GuildInviteWaitingUserList list = null;
            ApiCall.GetGuildInviteWaitingUsers(res => list = res);
            while (list == null) yield return null;

            // An empty reply ends the step early. The overlay is hidden, a not-found notice shows
            // and RoomState goes back to None, with nothing stored or loaded.
            if (list.guild_invite_waiting_users.Length == 0)
            {
                Nordatro.SceneFront.TryShowLoading(false);
                Nordatro.SceneFront.TryShowConfirm("見つかりませんでした。", null);
                GuildManager.State.RoomState = RoomState.None;
                yield break;
            }

            // The list is stored before the shuffle, and RecruitCharacter is read only after
            // ShuffleRecruitCharacters.
            GuildManager.Data.SetGuildInviteWaitingUserList(list);

            GuildManager.Data.ShuffleRecruitCharacters();
            GuildCharacter character = GuildManager.Data.RecruitCharacter;
            // キャラクターの情報を読み込む。
            IEnumerator load = GuildManager.Asset.LoadCharacter(character);
            while (load.MoveNext()) yield return null;

            // The room UI is turned off only after the character's assets have loaded.
            GuildManager.UI.Room.SetActive(false);
            GuildManager.Front.Menu.SetPathName("メンバー勧誘");
            GuildManager.UI.CutinCharacter.Show(character);

            GuildManager.UI.MemberRecruit.SetActive(true);
            GuildManager.UI.MemberRecruit.Setup();

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
            {
                manager.HeaderText.SetTips(Data.HeaderTips.GuildMemberSearch);
            });
        }

        private void ListRecruit()
        {
            GuildManager.UI.MemberRecruit.Refresh();
        }

        private IEnumerator InviteRecruit()
        {
            int guildId = GuildManager.State.MyGuildId;
            // UserId is read and cleared at once, so the selection is used up even if no matching
            // user is found below.
            int userId = GuildManager.State.UserId;
            GuildManager.State.UserId = 0;

            // The user is looked up in InviteUsers by id. If none matches, the coroutine stops
            // without a request, and OnStop still hides the overlay.
            GuildInviteWaitingUser wUser = GuildManager.Data.InviteUsers.FindData(iu => iu.user.id == userId);
            if (wUser == null) yield break;

            GuildResult result = null;
            // After the reply arrives, the user's entry is locked in the recruit UI. The overlay
            // is hidden and a confirm names the invited player.
            ApiCall.SendGuildInvite(guildId, userId, res => result = res);
            while (result == null) yield return null;

            // 勧誘終了
            GuildManager.UI.MemberRecruit.SetLockUser(userId);
            // 処理した事を知らせる。
            Nordatro.SceneFront.TryShowLoading(false);
            Nordatro.SceneFront.TryShowConfirm(wUser.user.name + "さんをギルドに招待しました", null);
        }
    }
}
