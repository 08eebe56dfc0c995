/*
 * Runs the guild entrance screen. Load shuffles the top characters and loads assets for the chosen
 * TopCharacter. Show turns on the menu and portal UI, plays the portal BGM and sets the header
 * tips. Change hides the current character, waits until it is gone, then shuffles and loads a new
 * one. Load and Change are coroutines stepped by OnUpdate; Show finishes at once. OnStop hides the
 * loading overlay after Show and sets PortalState to None after Change. Backing out of Show sends
 * the Home event to the SceneManager.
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
    /// ギルド処理：入口です。
    /// </summary>
    public class ActionPortal : GuildActionTask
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
            /// <summary>
            /// キャラクターを変更します。
            /// </summary>
            Change = 2,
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
        protected override string info { get { return "Portal" + this.type; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            if (this.type == Type.Load)
            {
                // Load shows no overlay of its own, and OnStop hides the overlay only for Show.
                this.enumerator = LoadPortal();
            }
            if (this.type == Type.Show)
            {
                ShowPortal();
            }
            if (this.type == Type.Change)
            {
                this.enumerator = ChangePortal();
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
            // Only Show hides the loading overlay, after the portal UI is up. Change instead
            // resets PortalState to None when it ends.
            if (this.type == Type.Show)
            {
                Nordatro.SceneFront.TryShowLoading(false);
            }
            if (this.type == Type.Change)
            {
                GuildManager.State.PortalState = PortalState.None;
            }
        }

        /// <summary>
        /// 一つ戻る。
        /// </summary>
        protected override void OnBack()
        {
            if (this.type == Type.Show)
            {
                // A back press on the entrance is handed on to the SceneManager singleton as a
                // Home event. TryAction runs the lambda only through that singleton.
                SingletonMonoBehaviour<SceneManager>.TryAction(manager =>
                {
                    manager.SendEvent(SceneSendKey.Home);
                });
            }
        }

        /// <summary>
        /// 入口読み込み
        /// </summary>
        private IEnumerator LoadPortal()
        {
            // The shuffle has to come before reading TopCharacter, which the asset load then uses.
            // Each MoveNext of the load drives one step of it, with a yield between steps.
            GuildManager.Data.ShuffleTopCharacters();

            GuildCharacter character = GuildManager.Data.TopCharacter;
            // キャラクターの情報を読み込む。
            IEnumerator assetLoad = GuildManager.Asset.LoadCharacter(character);
            while (assetLoad.MoveNext()) yield return null;
        }

        /// <summary>
        /// 入口表示
        /// </summary>
        private void ShowPortal()
        {
            GuildManager.Front.Menu.SetActive(true);
            // Menu and portal are turned on and set up before the BGM and header tips change.
            GuildManager.Front.Menu.SetPathName(null);

            GuildManager.UI.Portal.SetActive(true);
            GuildManager.UI.Portal.Setup();

            Sound.BGM bgm = Sound.BGM.GuildPortal;
            // BGM 変更！
            SoundController.PlayBGM(bgm);

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
            {
                manager.HeaderText.SetTips(Data.HeaderTips.GuildTop);
            });
        }

        /// <summary>
        /// 入口のキャラクターを変更
        /// </summary>
        private IEnumerator ChangePortal()
        {
            GuildManager.Front.Menu.SetPathName(null);
            // The path name is cleared and the join list hidden before the character swap starts.
            GuildManager.UI.GuildJoinList.SetActive(false);
            // 前のキャラクターを消す。
            GuildManager.UI.Portal.EnableCharacter(false);
            // 消えるまで待つ
            do { yield return null; }
            while (!GuildManager.UI.Portal.HideCharacter);

            // The do-while above yields at least once before checking HideCharacter, so the
            // shuffle runs only after the old character reports hidden. The new TopCharacter is
            // then loaded the same way as in LoadPortal.
            GuildManager.Data.ShuffleTopCharacters();

            GuildCharacter character = GuildManager.Data.TopCharacter;
            // キャラクターの情報を読み込む。
            IEnumerator assetLoad = GuildManager.Asset.LoadCharacter(character);
            while (assetLoad.MoveNext()) yield return null;
        }
    }
}
