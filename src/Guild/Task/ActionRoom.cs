/*
 * Runs the guild room screen in two steps chosen by type. Load shows the loading overlay and loads
 * the decoration for MyGuild's rank and then the emblem assets, stepped by OnUpdate. Show hides
 * the other room sub-screens, turns on the room UI, plays the room BGM and sets the header tips,
 * then ends on its first update. OnStop hides the overlay only after Show, so the overlay from
 * Load stays up after Load ends. Backing out of Show sends the Home event to the SceneManager.
 */
using Sound = Nordatro.Sound;
using Data = Nordatro.Data;

namespace Guild.Task
{
    using Actor2D;
    using Global.UI;
    using Nordatro;
    using Model;
    using System.Collections;

    /// <summary>
    /// ギルド処理：室内です。
    /// </summary>
    public class ActionRoom : GuildActionTask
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
        protected override string info { get { return "Room" + this.type; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            if (this.type == Type.Load)
            {
                // Load turns the overlay on but does not turn it off itself; only the Show step's
                // OnStop hides it.
                Nordatro.SceneFront.TryShowLoading(true);
                this.enumerator = LoadRoom();
            }
            if (this.type == Type.Show)
            {
                ShowRoom();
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
            if (this.type == Type.Show)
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
                SingletonMonoBehaviour<SceneManager>.TryAction(manager =>
                {
                    manager.SendEvent(SceneSendKey.Home);
                });
            }
        }

        private IEnumerator LoadRoom()
        {
            // MyGuild must already hold its guild_detail, whose guild rank picks the decoration.
            // Each inner load is drained with one yield per step, so the rank decoration finishes
            // before emblem loading begins.
            Model.GuildDetail detail = GuildManager.Data.MyGuild.guild_detail;

            // ギルドランクの装飾を読み込みます。
            IEnumerator loadRank = GuildManager.Asset.LoadGuildRankAsset(detail.guild.rank);
            while (loadRank.MoveNext()) yield return null;

            // 紋章を読み込む。
            IEnumerator loadEmblem = GuildManager.Asset.LoadEmblem();
            while (loadEmblem.MoveNext()) yield return null;
        }

        private void ShowRoom()
        {
            GuildManager.Front.Menu.SetActive(true);
            GuildManager.Front.Menu.SetPathName(null);
            // The cut-in character and the member, emblem, recruit and request panels are all
            // turned off before the room UI is set up. Coming back from any of those screens then
            // leaves only the room visible.
            GuildManager.UI.CutinCharacter.SetActive(false);
            GuildManager.UI.GuildMember.SetActive(false);
            GuildManager.UI.GuildEmblem.SetActive(false);
            GuildManager.UI.MemberRecruit.SetActive(false);
            GuildManager.UI.MemberRequest.SetActive(false);

            GuildManager.UI.Room.SetActive(true);
            GuildManager.UI.Room.Setup();

            // PlayBGM switches to the room track; ActionPortal uses the same call with
            // GuildPortal.
            Sound.BGM bgm = Sound.BGM.GuildRoom;
            // BGM 変更！
            SoundController.PlayBGM(bgm);

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
            {
                manager.HeaderText.SetTips(Data.HeaderTips.GuildMembersTop);
            });
        }
    }
}
