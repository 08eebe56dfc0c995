/*
 * Shows the area ranking screen, fetching its data only when none is held yet. Load checks the
 * shared ranking data, and if it is present it just calls Setup. Otherwise it fetches the ranking
 * for one area, stores it, loads the world map and that area's background image, waits for other
 * loads, calls Setup and plays the white-out animation in reverse. OnExecute advances the
 * coroutine once immediately, and OnUpdate steps the rest once per update.
 */
using Global.UI;
using Nordatro;
using Sound = Nordatro.Sound;
using Model;
using System.Collections;
using UnityEngine;

namespace AreaBattle.Task
{
    public class ActionAreaRank : AreaBattleActionTask
    {
        /// <summary>
        /// Gets name.
        /// </summary>
        /// <value>Name.</value>
        protected override string info
        {
            get
            {
                return "AreaRank";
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
            // Runs the first step now. With cached ranks, Setup happens here and the enumerator
            // has already finished before the first update.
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
        /// AreaRank.
        /// </summary>
        /// <returns>The area.</returns>
        private IEnumerator Load()
        {
            // 取得済.
            if (AreaBattleManager.Data.AreaRanks != null)
            {
                // The cached path skips the loading indicator and the reverse white-out.
                Setup();
                yield break;
            }

            SceneFront.TryShowLoading(true);

            // デフォルト.
            int areaId = GameData.BattleArea;
            // For example, with BattleArea 3 and no RankingArea, area 3 is requested; if
            // RankingArea has id 5, area 5 is requested instead.
            if (AreaBattleManager.Data.RankingArea != null)
            {
                areaId = AreaBattleManager.Data.RankingArea.id;
            }

            // ランキング情報所得.
            Ranking ranking = null;
            ApiCall.GetAreaRanking(areaId, call => { ranking = call; });
            while (ranking == null)
            {
                yield return null;
            }

            // ランキング情報.
            AreaBattleData data = AreaBattleManager.Data;
            data.SetAreaRanks(ranking);
            AreaBattleAsset asset = AreaBattleManager.Asset;

            // 地図テクスチャ.
            IEnumerator load = AreaBattleManager.UI.WorldMap.LoadMap();
            while (load.MoveNext())
            {
                yield return null;
            }

            // 背景テクスチャ.
            load = asset.LoadRankingAreaImage(ranking.area.pvp_background_id);
            while (load.MoveNext())
            {
                yield return null;
            }

            // 他ロード終了待機.
            load = this.LoadFinish();
            while (load.MoveNext())
            {
                yield return null;
            }

            // ロード終了.
            SceneFront.TryShowLoading(false, true);

            // アクション.
            Setup();

            // ホワイトアウトアニメーションリバース.
            var reverse = this.WhiteOutReverse();
            // Plays after Setup, so the panels have already been switched when the reverse
            // animation runs.
            while (reverse.MoveNext())
            {
                yield return null;
            }
        }

        /// <summary>
        /// 表示反映.
        /// </summary>
        private void Setup()
        {
            // Hides the total, first-ranker, area-top and area-move views and shows the blurred
            // world map, area image and area ranking, so the cached and fetched paths end with the
            // same panels.
            AreaBattleManager.Ranking.SetActive(false);
            AreaBattleManager.UI.TotalRanking.SetActive(false);
            AreaBattleManager.UI.FirstRankers.SetActive(false);
            AreaBattleManager.UI.AreaTop.SetActive(false);
            AreaBattleManager.UI.AreaMove.SetActive(false);
            AreaBattleManager.UI.WorldMap.SetActive(true);
            AreaBattleManager.UI.WorldMap.SetBlur(true);
            AreaBattleManager.UI.AreaImage.SetActive(true);
            AreaBattleManager.UI.AreaRanking.SetActive(true);
            AreaBattleManager.Front.BackButton.SetActive(true);
            // UI反映.
            AreaBattleManager.Front.TopicPath.SetActive(true);

            Texture2D tex = AreaBattleManager.Asset.RankingAreaTexture();
            AreaBattleManager.UI.AreaImage.SetImage(tex);
            AreaBattleManager.UI.AreaImage.SetOverImage(null);
            AreaBattleManager.UI.AreaRanking.Setup();

            // パス設定.
            AreaBattleManager.Front.TopicPath.SetPath("エリアランキング " + AreaBattleManager.Data.AreaRankDate);

            Manager.TryAction(manager => manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.PvpAreaRanking));
            // Plays the same BGM as the first-ranker screen.
            SoundController.PlayBGM(Sound.BGM.PvPClose);
        }
    }
}
