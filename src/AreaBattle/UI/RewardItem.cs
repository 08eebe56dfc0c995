/*
 * Fills one row of the rank reward list from RankingRewards by index. min_rank picks a gold,
 * silver or bronze marker, or a numeric range for all other ranks, and border_score is shown as
 * text. The row's fixed RewardIcon slots are then filled from pvp_ranking_reward_contents.
 */
using Nordatro;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    /// <summary>
    /// リストアイテム生成・破棄.
    /// </summary>
	public class RewardItem : MonoBehaviour, IReuseItem
	{	
        [SerializeField]
        private GameObject goldRank;
        [SerializeField]
        private GameObject silverRank;
        [SerializeField]
        private GameObject bronzeRank;
        [SerializeField]
        private GameObject rangeRank;
        [SerializeField]
        private GameObject rangeLine;
        [SerializeField]
        private Text minRank;
        [SerializeField]
        private Text maxRank;
        [SerializeField]
        private Text border;
        [SerializeField]
        private RewardIcon[] rewards;
		
        public void UpdateItem(int count)
        {
            var data = AreaBattleManager.Data.RankingRewards[count];
            Setup(data);
        }
        
        public void Setup(PvpRankingReward data)
        {
            // 開始前準備.
            goldRank.SetActive(false);
            // All four markers are hidden first, so a reused row never keeps the marker from its
            // previous data.
            silverRank.SetActive(false);
            bronzeRank.SetActive(false);
            rangeRank.SetActive(false);
            
            
            
            // ランクで表示エリア変更.
            if(0 < data.min_rank && data.min_rank <= 1)
            {
                // Only min_rank chooses the marker: 1 is gold, 2 to 5 silver, 6 to 10 bronze, and
                // 0, negatives or anything above 10 fall through to the range display.
                goldRank.SetActive(true);
            }
            else if(2 <= data.min_rank && data.min_rank <= 5)
            {
                silverRank.SetActive(true);
            }
            else if(6 <= data.min_rank && data.min_rank <= 10)
            {
                bronzeRank.SetActive(true);
            }
            else
            {
                // minとmaxの間の判定.
                var isMinMax = data.min_rank != data.max_rank;
                
                // Example: min 11 and max 20 show the line and both numbers; min 11 and max 11
                // hide the line and the min text, so only the max value is shown.
                rangeRank.SetActive(true);
                rangeLine.SetActive(isMinMax);
                minRank.gameObject.SetActive(isMinMax);
                minRank.text = data.min_rank.ToString();
                maxRank.text = data.max_rank.ToString();
            }
            border.text = data.border_score.ToString();
			
			
            // すべて無効.
            foreach(var reward in this.rewards)
            {
                reward.SetActive(false);
            }
            
            // 報酬アイテム.
            var length = Mathf.Min(rewards.Length, data.pvp_ranking_reward_contents.Length);
            // Slots past the number of contents stay hidden, and contents past the number of slots
            // are dropped; three slots and five contents show the first three.
            for(var i = 0; i < length; i++)
            {
                rewards[i].SetActive(true);
                rewards[i].Setup(data.pvp_ranking_reward_contents[i]);
            }
        }
		
	}
}
