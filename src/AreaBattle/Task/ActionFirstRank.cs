/*
 * Shows the list of past champions, fetching it only when the shared data holds none yet. Load
 * either calls Setup straight away from cached data, or shows the loading indicator, requests the
 * champion list, stores it, waits for other loads and then calls Setup. OnExecute advances the
 * coroutine once, so the cached path completes immediately, and OnUpdate steps the remainder once
 * per update.
 */
using Global.UI;
using Nordatro;
using Sound = Nordatro.Sound;
using Model;
using System.Collections;

namespace AreaBattle.Task
{
    public class ActionFirstRank : AreaBattleActionTask
    {
        /// <summary>
        /// Gets name.
        /// </summary>
        /// <value>Name.</value>
        protected override string info
        {
            get
            {
                return "FirstRank";
            }
        }

        private IEnumerator enumerator;

        /// <summary>
        /// Raises the execute event.
        /// </summary>
        protected override void OnExecute()
        {
            base.OnExecute();

            this.enumerator = this.Load();
            this.enumerator.MoveNext();
        }

        /// <summary>
        /// Raises the update event.
        /// </summary>
        protected override void OnUpdate()
        {
            if (this.enumerator != null)
            {
                if (!this.enumerator.MoveNext())
                {
                    this.enumerator = null;
                }
            }
        }

        /// <summary>
        /// 魔闘王リスト取得.
        /// </summary>
        /// <returns>The area.</returns>
        private IEnumerator Load()
        {
            // 取得済.
            if (AreaBattleManager.Data.FirstRanks != null)
            {
                Setup();
                yield break;
            }

            SceneFront.TryShowLoading(true);

            // 魔闘王リスト取得.
            ChampionList champions = null;
            ApiCall.GetChampions(call => { champions = call; });
            // Polls once per update until the API callback assigns the list.
            while (champions == null)
            {
                yield return null;
            }

            // ランキング情報.
            AreaBattleData data = AreaBattleManager.Data;
            data.SetFirstRanks(champions);

            // 他ロード終了待機.
            var load = this.LoadFinish();
            while (load.MoveNext())
            {
                yield return null;
            }

            // ロード終了.
            SceneFront.TryShowLoading(false, true);

            // アクション.
            Setup();
        }

        /// <summary>
        /// 表示反映.
        /// </summary>
        private void Setup()
        {
            // Hides the area and total ranking panels before showing the champion list. Unlike the
            // area ranking screen, it does not touch the world map or the area image.
            AreaBattleManager.UI.AreaRanking.SetActive(false);
            AreaBattleManager.UI.TotalRanking.SetActive(false);
            AreaBattleManager.Ranking.SetActive(false);
            AreaBattleManager.UI.FirstRankers.SetActive(true);
            AreaBattleManager.Front.BackButton.SetActive(true);
            // UI反映.
            AreaBattleManager.Front.TopicPath.SetActive(true);

            AreaBattleManager.UI.FirstRankers.SetupList();

            AreaBattleManager.Front.TopicPath.SetPath("歴代魔闘王");
            Manager.TryAction(manager => manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.PvpRankerHistory));
            // Plays the same BGM as the area ranking screen.
            SoundController.PlayBGM(Sound.BGM.PvPClose);
        }
    }
}
