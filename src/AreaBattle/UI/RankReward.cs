/*
 * Shows the rank reward list by rebuilding the reused scroll with one item for each entry of
 * AreaBattleManager.Data.RankingRewards, starting at index 0; RewardItem.UpdateItem reads that
 * same array by index.
 */
using Nordatro;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    /// <summary>
    /// 順位報酬　リスト.
    /// </summary>
    public class RankReward : MonoBehaviour
    {
        [SerializeField]
        private ReuseScroll reuseScroll;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetupList()
        {
            reuseScroll.InitPanel();
            // リストのセットアップ.
            reuseScroll.Setup(AreaBattleManager.Data.RankingRewards.Length, 0);
        }
    }
}
