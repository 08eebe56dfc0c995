/*
 * Loads the player's guild when the guild scene starts and marks the scene ready. ActionLoad shows
 * the loading overlay, fetches MyGuild, stores it and sets MyGuildId. It then either sets the
 * prologue scenario name or shows the guild tutorial popup, and when it stops it makes the Guild
 * header label active. ActionLoadFinish calls LoadFinish on the scene and ends once the scene
 * reports IsEnable.
 */
namespace Guild.Task
{
    using Actor2D;
    using Global.UI;
    using Nordatro;
    using Model;
    using System.Collections;

    public class ActionLoad : GuildActionTask
    {
        /// <summary>
        /// 実行中の処理
        /// </summary>
        private IEnumerator enumerator;

        protected override string info { get { return "GuildLoad"; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            Nordatro.SceneFront.TryShowLoading(true);
            this.enumerator = LoadGuild();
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
            Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
            {
                manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Guild);
            });
        }

        private IEnumerator LoadGuild()
        {
            MyGuild myGuild = null;
            ApiCall.GetMyGuild(res => myGuild = res);
            while (myGuild == null) yield return null;

            // The reply is stored before the guild is read back from GuildManager.Data.
            GuildManager.Data.SetMyGuild(myGuild);

            Model.Guild guild = GuildManager.Data.Guild;
            // With no guild, MyGuildId becomes 0; a guild with id 7 sets it to 7.
            GuildManager.State.MyGuildId = guild == null ? 0 : guild.id;

            // チュートリアルがある場合開始する。
            if (!string.IsNullOrEmpty(myGuild.prologue_scenario_sheet_name))
            {
                // A non-empty prologue sheet name is stored in State.Scenario. Only when it is
                // empty does the guild tutorial popup show instead.
                GuildManager.State.Scenario = myGuild.prologue_scenario_sheet_name;
            }
            else
            {
                // ギルド説明をして終了する。
                SingletonMonoBehaviour<SceneFront>.TryAction(front =>
                {
                    front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_guild);
                });
            }
        }
    }

    public class ActionLoadFinish : GuildActionTask
    {
        /// <summary>
        /// 情報
        /// </summary>
        /// <value>The info.</value>
        protected override string info { get { return "LoadFinish"; } }

        /// <summary>
        /// 処理実行可能になった事を知らせる。
        /// </summary>
        protected override void OnExecute()
        {
            // The action ends only when an OnUpdate finds Scene.IsEnable true, so it waits as long
            // as the scene takes after LoadFinish.
            GuildManager.Scene.LoadFinish();
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        protected override void OnUpdate()
        {
            // 全ての予約が完了しタスクを終了可能にする。
            if (GuildManager.Scene.IsEnable) EndAction();
        }
    }
}
