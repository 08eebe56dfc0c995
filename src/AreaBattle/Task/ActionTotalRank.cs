/*
 * Shows the total ranking screen, fetching ranking data through the API only when no total ranks
 * are cached yet. OnExecute starts the Load coroutine and OnUpdate advances it one step per frame
 * until it ends. Without cached data, a loading indicator is shown while the code waits for the
 * API callback, stores the result and runs LoadFinish. The indicator is then hidden, the ranking
 * view is set up, and Setup switches the visible panels.
 */
using System.Collections.Generic;
using System.Collections;

namespace AreaBattle.Task
{
    public class ActionTotalRank : AreaBattleActionTask
    {
        private IEnumerator enumerator;
        
        protected override string info
        {
            get { return "TotalRank"; }
        }

        protected override void OnExecute()
        {
            base.OnExecute();
            enumerator = Load();
            // The first MoveNext runs Load up to its first yield, so with cached ranks the screen
            // is set up during OnExecute itself.
            enumerator.MoveNext();
        }

        protected override void OnUpdate()
        {
            // Dropping the reference once Load has finished means later frames do no more work.
            if (this.enumerator != null && !this.enumerator.MoveNext())
                this.enumerator = null;
        }

        private IEnumerator Load()
        {
            if (AreaBattleManager.Data.TotalRanks != null)
            {
                this.Setup();
                yield break;
            }

            Nordatro.SceneFront.TryShowLoading(true, true);
            Model.Ranking ranking = null;
            ApiCall.GetRanking(call => ranking = call);
            while (ranking == null) yield return null;
            AreaBattleManager.Data.SetTotalRanks(ranking);
            
            {
                // LoadFinish is stepped inline, one frame per step, so it is finished before the
                // loading indicator is hidden.
                var routine = this.LoadFinish();
                while(routine.MoveNext()) yield return null;
            }

            Nordatro.SceneFront.TryShowLoading(false, true);
            AreaBattleManager.Ranking.Setup();
            Setup();
        }

        private void Setup()
        {
            AreaBattleManager.UI.AreaRanking.SetActive(false);
            AreaBattleManager.UI.FirstRankers.SetActive(false);
            AreaBattleManager.UI.AreaImage.SetActive(false);
            AreaBattleManager.UI.WorldMap.SetActive(false);
            AreaBattleManager.UI.BattleMatch.SetActive(false);
            AreaBattleManager.UI.TotalRanking.SetActive(true);
            AreaBattleManager.Front.BackButton.SetActive(true);
            AreaBattleManager.Front.TopicPath.SetActive(true);
            AreaBattleManager.Ranking.SetActive(true);

            // The scroll position is kept only when the previous state was a rank match.
            if (!AreaBattleManager.FSM.IsPreviousRankMatch)
                AreaBattleManager.Ranking.ResetScrollPosition();

            AreaBattleManager.Front.TopicPath.SetPath("魔闘ランキング " + AreaBattleManager.Data.TotalRankDate);
            
            Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.PvpTotalRanking));

            Nordatro.SoundController.PlayBGM(Nordatro.Sound.BGM.PvPClose);
        }
    }
}
