/*
 * Shows one defense plan as an item in a reused list. UpdateItem takes the plan at the given index
 * of AreaBattleManager.Data.DefensePlans, and Setup copies its id, name and description into the
 * texts. Change has DefensePolicy store this item's id as the selected plan, then sends
 * DefenseSetup to the state machine. The item whose id equals SelectDefenseId is grayed and
 * locked.
 */
using AreaBattle.Task;
using Global.UI;
using Nordatro;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    /// <summary>
    /// 防衛ポリシー生成物、リストの子.
    /// </summary>
    public class DefenseParts : MonoBehaviour, IReuseItem
    {
        [SerializeField]
        private ButtonEvent buttonEvent;
        [SerializeField]
        private Image buttonImage;
        [SerializeField]
        private Text numberText;
        [SerializeField]
        private Text defenseName;
        [SerializeField]
        private Text description;
        
        public int DefenseId { get; private set; }

        public void UpdateItem(int count)
        {
            // count is a position in the DefensePlans array, not a plan id.
            var data = AreaBattleManager.Data.DefensePlans[count];
            Setup(data);
        }
        
        public void Setup(DefensePlan data)
        {
            // データ適応.
            DefenseId = data.id;
            numberText.text = data.id.ToString();
            defenseName.text = data.name;
            description.text = data.description;
            ButtonLock(data.id == AreaBattleManager.Data.SelectDefenseId);
        }

        /// <summary>
        /// 別の防衛ポリシーに切り替え.
        /// </summary>
        public void Change()
        {
            // 当たっているボタン自体のIDを変更.
            AreaBattleManager.UI.DefensePolicy.SetCurrent(DefenseId);
            // Sent after SetCurrent, so SelectDefenseId and the locks are already updated when the
            // event goes out.
            AreaBattleManager.FSM.SendEvent(EventKey.DefenseSetup);
        }
        
        /// <summary>
        /// ボタンアクションをロック.
        /// </summary>
        /// <param name="locked">適用された防衛ポリシーだったらロック.</param>
        public void ButtonLock(bool locked)
        {
            // Both references are optional; if either is unassigned, neither the color nor the
            // lock is changed.
            if(buttonEvent != null && buttonImage != null)
            {
                buttonImage.color = locked ? Color.gray : Color.white;
                buttonEvent.SetTaboo(locked);
            }
        }
        
    }
}
