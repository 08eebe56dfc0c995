/*
 * Hosts the defense plan list and the panel that shows the chosen plan. SetupList sizes the reused
 * scroll to DefensePlans.Length, and each DefenseParts item reads its plan from that array by
 * index. SetCurrent writes the chosen id to AreaBattleManager.Data and refreshes the selected
 * panel from CurrentDefensePlan. It then re-applies the lock on every live list item, so only
 * items with the matching id are locked.
 */
using Nordatro;
using Menu;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    /// <summary>
    /// 防衛ポリシー.
    /// </summary>
    public class DefensePolicy : MonoBehaviour
    {
        /// <summary>
        /// 防衛ポリシーリストの生成・破棄.
        /// </summary>
        [SerializeField]
        private ReuseScroll reuseScroll;
        /// <summary>
        /// 選択中の防衛ポリシー.
        /// </summary>
        [SerializeField]
        private DefenseParts selectDefense;
        
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
        
        /// <summary>
        /// リストのセットアップ.
        /// </summary>
        public void SetupList()
        {
            reuseScroll.InitPanel();
            // リストのセットアップ.
            reuseScroll.Setup(AreaBattleManager.Data.DefensePlans.Length, 0);
        }
        
        /// <summary>
        /// 防衛ポリシー変更.
        /// </summary>
        /// <param name="defenseId">防衛ポリシーID.</param>
        public void SetCurrent(int defenseId)
        {
            // IDを保存.
            AreaBattleManager.Data.SelectDefenseId = defenseId;

            // 選択中の防衛ポリシーのセットアップ.
            var defensePlan = AreaBattleManager.Data.CurrentDefensePlan;
            // If no plan is current, the selected panel keeps what it showed before, but the locks
            // below are still updated.
            if(defensePlan != null)
            {
                selectDefense.Setup(defensePlan);
            }
            
            // ボタンロック状態.
            foreach(RectTransform parts in reuseScroll.ListItems)
            {
                // Every list item must carry a DefenseParts component.
                var item = parts.GetComponent<DefenseParts>();
                item.ButtonLock(item.DefenseId == defenseId);
            }
        }
    }
}
