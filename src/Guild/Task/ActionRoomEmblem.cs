/*
 * Runs the guild emblem screen where platinum is invested. Load loads assets, picks and shows a
 * cut-in character, and swaps the room UI for the emblem UI. List refreshes that UI. Enhance sends
 * the investment and plays the eating and level-up sequence. Load and Enhance run as coroutines
 * stepped by OnUpdate and show the loading overlay, which OnStop hides again. Enhance also turns
 * the front receiver on for its duration. EmblemId and Platinum in GuildManager.State carry the
 * player's choice into Enhance, which clears them before the request.
 */
using Data = Nordatro.Data;

namespace Guild.Task
{
    using System.Collections;
    using Model;
    using Nordatro;
    using Actor2D;

    /// <summary>
    /// ギルド処理：紋章強化です。
    /// </summary>
    public class ActionRoomEmblem : GuildActionTask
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
            /// 一覧を表示させます。
            /// </summary>
            List = 1,
            /// <summary>
            /// 紋章を強化します。
            /// </summary>
            Enhance = 2,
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
        protected override string info { get { return "Emblem" + this.type; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            if (this.type == Type.Load)
            {
                Nordatro.SceneFront.TryShowLoading(true);
                this.enumerator = LoadEmblem();
            }
            if (this.type == Type.List)
            {
                ListEmblem();
            }
            if (this.type == Type.Enhance)
            {
                // The receiver is switched on for the whole Enhance sequence and back off in
                // OnStop.
                Nordatro.SceneFront.TryShowLoading(true);
                // 紋章強化
                GuildManager.Front.EnableReceiver(true);
                this.enumerator = EnhanceEmblem();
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
            if(this.type == Type.Load || this.type == Type.Enhance)
            {
                Nordatro.SceneFront.TryShowLoading(false);
            }
            if (this.type == Type.Enhance)
            {
                GuildManager.Front.EnableReceiver(false);
            }
        }

        /// <summary>
        /// 一つ戻る。
        /// </summary>
        protected override void OnBack()
        {
            // Backing out of the list sets RoomState to None.
            if (this.type == Type.List)
            {
                GuildManager.State.RoomState = RoomState.None;
            }
        }

        private IEnumerator LoadEmblem()
        {
            // ギルド紋章強化画面で必要な情報を読み込んでいきます。

            IEnumerator loadMochi = GuildManager.Asset.LoadMochiMama();
            while (loadMochi.MoveNext()) yield return null;

            // ギルド紋章のキャラクターを決める。
            GuildManager.Data.ShuffleEmblemCharacter();
            // The shuffle just above chooses EmblemCharacter, which is read only after it. Its
            // assets finish loading before the cut-in shows the character.
            GuildCharacter character = GuildManager.Data.EmblemCharacter;
            // キャラクターの情報を読み込む。
            IEnumerator load = GuildManager.Asset.LoadCharacter(character);
            while (load.MoveNext()) yield return null;

            GuildManager.Front.Menu.SetActive(true);
            GuildManager.Front.Menu.SetPathName(null);
            GuildManager.UI.CutinCharacter.Show(character);

            // The room UI is hidden only once every asset is loaded, so the switch to the emblem
            // UI happens in one step.
            GuildManager.UI.Room.SetActive(false);
            GuildManager.UI.GuildEmblem.SetActive(true);
            GuildManager.UI.GuildEmblem.Setup();

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
            {
                manager.HeaderText.SetTips(Data.HeaderTips.GuildReinforce);
            });
        }

        private void ListEmblem()
        {
            GuildManager.UI.GuildEmblem.Refresh();
        }

        private IEnumerator EnhanceEmblem()
        {
            // The ids are copied to locals first, because the state fields are zeroed just below,
            // before the request uses them.
            int guildId = GuildManager.State.MyGuildId;

            int emblemId = GuildManager.State.EmblemId;
            int platinum = GuildManager.State.Platinum;

            // 先に実行して次へ
            GuildManager.State.EmblemId = 0;
            GuildManager.State.Platinum = 0;

            GuildInvestResult result = null;
            // The request is started but not awaited yet. The coroutine first waits for
            // EmblemEnhance to become inactive and triggers the eat animation, and only then waits
            // for the reply.
            ApiCall.InvestPlatinum(guildId, emblemId, platinum, res => result = res);

            while (GuildManager.Front.EmblemEnhance.IsActive) yield return null;

            GuildManager.UI.GuildEmblem.SetEatTrigger();
            // 強化待ち
            while (result == null) yield return null;

            // The result is stored first. A level_difference above 0 counts as a level-up: 1 does,
            // 0 does not.
            GuildManager.Data.SetGuildInvestResult(result);

            // 成長あり？
            bool levelup = 0 < result.exp_growth.level_difference;

            // The bright effect is loaded only on a level-up, and before the loading overlay is
            // hidden.
            if (levelup)
            {
                // 光る効果を追加
                IEnumerator loadEffect = GuildManager.Asset.LoadBrightEffect();
                while (loadEffect.MoveNext()) yield return null;
            }
            // ローディングを非表示にします。
            Nordatro.SceneFront.TryShowLoading(false);

            // 強化開始！
            do { yield return null; }
            while (GuildManager.UI.GuildEmblem.IsEatState);

            // The do-while above yields at least once and waits until IsEatState clears, so the
            // refresh comes after the eating animation.
            GuildManager.UI.GuildEmblem.Refresh();

            // 成長があったら
            if (levelup)
            {
                // SetLevelUp starts the level-up state, and the loop waits for IsLevelUpState to
                // clear.
                GuildManager.UI.GuildEmblem.SetLevelUp();

                // 演出待機
                do { yield return null; }
                while (GuildManager.UI.GuildEmblem.IsLevelUpState);
            }
            // 光る効果を削除
            GuildManager.Asset.UnloadBrightEffect();

            // UnloadBrightEffect is called whether or not a level-up loaded the effect, and then
            // the emblem UI is cleared.
            GuildManager.UI.GuildEmblem.Clear();
        }
    }
}
