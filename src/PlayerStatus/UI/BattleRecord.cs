/*
 * Fills the battle-record panel from a UserDetail: the user name, daily and total attack wins and
 * losses, and one RankCount per PvP record.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;

namespace PlayerStatus.UI
{
    public class BattleRecord : MonoBehaviour
    {
        [SerializeField]
        private Text userName;

        [SerializeField]
        private Text todayWin;

        [SerializeField]
        private Text todayLose;

        [SerializeField]
        private Text totalWin;

        [SerializeField]
        private Text totalLose;

        [SerializeField]
        private RankCount[] rankCounts;

        public void Setup(UserDetail detail)
        {
            userName.text = detail.user.name;
            todayWin.text = detail.daily_attack_win_count.ToString();
            todayLose.text = detail.daily_attack_lose_count.ToString();
            totalWin.text = detail.attack_win_count.ToString();
            totalLose.text = detail.attack_lose_count.ToString();
            // Slots are matched to pvp_records by index. With 3 slots and 2 records, slots 0 and 1
            // show counts and slot 2 is hidden; records beyond the slot count are not shown.
            for (int i = 0; i < rankCounts.Length; i++)
            {
                if (i < detail.pvp_records.Length)
                {
                    rankCounts[i].SetActive(true);
                    rankCounts[i].SetCount(detail.pvp_records[i].count);
                }
                else
                {
                    rankCounts[i].SetActive(false);
                }
            }
        }
    }
}
