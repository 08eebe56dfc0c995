/*
 * Shows the first rankers list. SetupList sizes the reused scroll to FirstRanks.Length, then gives
 * every created item the scroll view, so drags on an item's status area scroll the list. The two
 * button handlers only send TotalRanking or AreaRanking events to the state machine.
 */
using AreaBattle.Task;
using Nordatro;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    /// <summary>
    /// 最強のNo1達のリスト.
    /// </summary>
    public class FirstRankers : MonoBehaviour
    {
        [SerializeField]
        private ReuseScroll reuseScroll;
        public ReuseScroll Scroll { get { return reuseScroll; } }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetupList()
        {
            reuseScroll.InitPanel();
            // リストのセットアップ.
            reuseScroll.Setup(AreaBattleManager.Data.FirstRanks.Length, 0);

            foreach(RectTransform trans in reuseScroll.ListItems)
            {
                var champion = trans.GetComponent<FirstRankerParts>();
                champion.SetScrollView(reuseScroll.ScrollView);
            }
            
        }

        public void OnTotalRanking()
        {
            AreaBattleManager.FSM.SendEvent(EventKey.TotalRanking);
        }

        public void OnAreaRanking()
        {
            AreaBattleManager.FSM.SendEvent(EventKey.AreaRanking);
        }
        
        
    }
}
