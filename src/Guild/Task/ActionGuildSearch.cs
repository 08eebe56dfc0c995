/*
 * Runs guild search in four steps chosen by type. Reset clears guild state, Menu shows the search
 * form, Load asks the server for guilds, and List shows the join list. Load fetches either
 * recommended guilds or guilds matching the name, plan type and join type in GuildManager.State.
 * Load is a coroutine stepped by OnUpdate; the other steps finish at once, and the action ends on
 * its first update. GuildSearch in the state picks between the two server queries. It is reset to
 * None when the menu opens or the list is left.
 */
namespace Guild.Task
{
    using System.Collections;
    using Model;

    /// <summary>
    /// ギルド処理：ギルド検索です。
    /// </summary>
    public class ActionGuildSearch : GuildActionTask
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
            /// ギルドを検索して読み込みます。
            /// </summary>
            Load = 2,
            /// <summary>
            /// 一覧を表示させます。
            /// </summary>
            List = 3,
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
        protected override string info { get { return "Search" + this.type; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            if (this.type == Type.Reset)
            {
                SearchReset();
            }
            if (this.type == Type.Menu)
            {
                // Opening the menu sets GuildSearch to None first. A later Load therefore sends
                // the field-based search unless GuildSearch is set to Recommend before it.
                GuildManager.State.GuildSearch = GuildSearchState.None;
                SearchMenu();
            }
            if (this.type == Type.Load)
            {
                Nordatro.SceneFront.TryShowLoading(true);
                this.enumerator = SearchLoad();
            }
            if (this.type == Type.List)
            {
                Nordatro.SceneFront.TryShowLoading(false);
                SearchList();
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
            // Close reports whether the search UI closed, and only then does PortalState return to
            // None.
            if (this.type == Type.Menu)
            {
                // 検索メニューが閉じたら
                if (GuildManager.UI.GuildSearch.Close()) GuildManager.State.PortalState = PortalState.None;
            }
            if (this.type == Type.List)
            {
                // Leaving the list resets GuildSearch to None, so a Load that follows uses the
                // field-based query.
                GuildManager.State.GuildSearch = GuildSearchState.None;
            }
        }

        /// <summary>
        /// 検索をリセットします。
        /// </summary>
        private void SearchReset()
        {
            GuildManager.State.ResetGuild();
        }

        /// <summary>
        /// 準備メニューを表示させます。
        /// </summary>
        private void SearchMenu()
        {
            // ギルドリストを非表示にする。
            GuildManager.UI.GuildJoinList.SetActive(false);

            // The join list was hidden just above, so it does not stay visible beside the search
            // form.
            GuildManager.Front.Menu.SetPathName("ギルド検索");

            GuildManager.UI.GuildSearch.SetActive(true);
            GuildManager.UI.GuildSearch.Setup();
        }

        /// <summary>
        /// ギルドを検索して読み込みます。
        /// </summary>
        private IEnumerator SearchLoad()
        {
            GuildSearchResult result = null;
            // Recommend uses GetRecommendGuilds with no filters. Any other GuildSearch value sends
            // the name, plan type and join type stored in GuildManager.State.
            if(GuildManager.State.GuildSearch == GuildSearchState.Recommend)
            {
                ApiCall.GetRecommendGuilds(res => result = res);
            }
            else
            {
                string guildName = GuildManager.State.GuildName;
                int planType = GuildManager.State.GuildPlanType;
                int joinType = GuildManager.State.GuildJoinType;
                ApiCall.SearchGuild(guildName, planType, joinType, res => result = res);
            }
            while (result == null) yield return null;

            // Both queries fill the same GuildSearchResult, which is stored the same way for the
            // List step.
            GuildManager.Data.SetGuildSearch(result);
        }

        private void SearchList()
        {
            // JoinGuildId is cleared so the list opens with no guild chosen for joining.
            GuildManager.State.JoinGuildId = 0;

            GuildManager.UI.GuildJoinList.SetActive(true);
            GuildManager.UI.GuildJoinList.Setup();
        }
    }
}
