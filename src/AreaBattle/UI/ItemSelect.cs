/*
 * Runs the panel where the player picks items to use before an area battle entry. Setup builds the
 * reusable scroll list and keeps each row's BattleItem. Select toggles an item, pairing it with a
 * free ItemEffect slot and recording its id in SelectItemIds; the number of effect slots caps how
 * many items can be picked. The selected count drives the counter and the use button, which also
 * needs MyRanking.can_battle. IsOpend and IsClosed report whether the Show or Hide animation has
 * played through.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace AreaBattle.UI
{
    public class ItemSelect : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private ReuseScroll reuseScroll;

        [SerializeField]
        private GameObject emptyMpIcon;

        [SerializeField]
        private Text effectCount;
        [SerializeField]
        private Text effectMax;
        [SerializeField]
        private ItemEffect[] effects;

        [SerializeField]
        [Space(10)]
        private Image usedImage;
        [SerializeField]
        private Global.UI.ButtonEvent usedButton;
        [SerializeField]
        private Material grayscale;

        private System.Collections.Generic.List<BattleItem> listItems
            = new System.Collections.Generic.List<BattleItem>();
        private AnimatorStateInfo info;

        public bool IsOpend
        {
            get
            {
                info = animator.GetCurrentAnimatorStateInfo(0);
                return info.IsName("Show") && 1f <= info.normalizedTime;
            }
        }
        public bool IsClosed
        {
            get
            {
                info = animator.GetCurrentAnimatorStateInfo(0);
                return info.IsName("Hide") && 1f <= info.normalizedTime;
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            reuseScroll.InitPanel();
            reuseScroll.Setup(AreaBattleManager.Data.UserItems.Length);
            effectMax.text = effects.Length.ToString();

            // Cleared first so that running Setup again does not leave duplicate row entries.
            listItems.Clear();
            foreach (var item in reuseScroll.ListItems)
            {
                var component = item.GetComponent<BattleItem>();
                // Gives each row the scroll view so that dragging on a row scrolls the list.
                component.SetScrollView(reuseScroll.ScrollView);

                listItems.Add(component);
            }
        }

        public void EmptyMP(bool value)
        {
            emptyMpIcon.SetActive(value);
        }

        public void Select(Model.Item item)
        {
            if (item == null) { return; }
            var battleItem = listItems.Find(i => i.ItemId == item.id);
            // Nothing changes when no row currently holds this item id.
            if (battleItem == null) { return; }

            var selectIds = AreaBattleManager.Data.SelectItemIds;
            if (selectIds.Contains(item.id))
            {
                // 解除
                var target = System.Array.Find(effects,
                    e => e.gameObject.activeSelf
                    && e.ItemId == item.id);
                // An id with no active slot showing it stays selected.
                if (target != null)
                {
                    battleItem.Select(false);
                    target.SetActive(false);
                    selectIds.Remove(item.id);
                }
            }
            else
            {
                var empty = System.Array.Find(effects,
                    e => !e.gameObject.activeSelf);
                // Selection is refused once every slot is in use; with 3 slots and 3 ids selected,
                // a fourth item is ignored.
                if (empty != null && selectIds.Count < effects.Length)
                {
                    battleItem.Select(true);
                    empty.SetActive(true);
                    empty.Setup(item);
                    selectIds.Add(item.id);
                }
            }

            // The counter comes from active slots, not from SelectItemIds. For example, 2 active
            // slots out of 3 show "2" beside the maximum "3" set in Setup.
            var count = System.Linq.Enumerable.Count(effects, e => e.gameObject.activeSelf);
            effectCount.text = count.ToString();
            EnableButton(0 < count);
        }

        public void Clear()
        {
            AreaBattleManager.Data.SelectItemIds.Clear();
            foreach (var e in effects) { e.SetActive(false); }
            foreach (var item in listItems) { item.Select(false); }
            effectCount.text = "0";
            EnableButton(false);
        }

        private void EnableButton(bool value)
        {
            // The button counts as enabled only when items are selected and the ranking allows
            // battle. Otherwise the image gets the grayscale material and SetTaboo receives true.
            value &= AreaBattleManager.Data.MyRanking.can_battle;

            usedImage.material = !value ? grayscale : null;
            usedButton.SetTaboo(!value);
        }

        public void SetClose(bool value)
        {
            if (animator.isActiveAndEnabled)
            {
                animator.SetBool("IsClose", value);
            }
        }


        public void OnClose()
        {
            AreaBattleManager.FSM.SendEvent(Task.EventKey.ItemClose);
        }

        public void OnReset()
        {
            Clear();
        }

        public void OnEntry()
        {
            AreaBattleManager.FSM.SendEvent(Task.EventKey.Entry);
        }

        public void OnTaboo()
        {
            var error = AreaBattleManager.Data.MyRanking.condition_error_message;
            // An empty selection takes precedence: its prompt is shown even when the ranking also
            // carries an error message. When neither case applies, nothing is shown.
            if (System.Linq.Enumerable.Count(effects, e => e.gameObject.activeSelf) == 0)
            {
                Nordatro.SceneFront.TryShowConfirm("使うアイテムを選択してください", null);
            }
            else if (!string.IsNullOrEmpty(error))
            {
                Nordatro.SceneFront.TryShowConfirm(error, null);
            }
        }
    }
}
