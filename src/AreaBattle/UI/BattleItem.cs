/*
 * Shows one of the user's items as a row in the item-selection scroll list. UpdateItem takes an
 * index into the cached user items and fills the icon, name, effect value and effect-type sprite.
 * It then restores the row's selected look from the ids already in SelectItemIds. Tapping forwards
 * the item to ItemSelect.Select, which calls Select back on the row to switch its frame, count
 * text and animator flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;
using ModelExtension;
using AssetLoad;

namespace AreaBattle.UI
{
    public class BattleItem : MonoBehaviour, Nordatro.IReuseItem
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private Image flameImage;
        [SerializeField]
        private Image itemIcon;
        [SerializeField]
        private Image effectType;
        [SerializeField]
        private Text itemName;
        [SerializeField]
        private Text itemCount;
        [SerializeField]
        private Text effectValue;
        [SerializeField]
        private UIDragScrollView dragView;
        [SerializeField]
        private Global.UI.ButtonEvent buttonEvent;
        [SerializeField]
        private Sprite[] flameSprites;

        private int quantity;
        private Model.Item item;
        /// <summary>
        /// Returns 0 until Setup has assigned an item; ItemSelect matches rows to items by this id.
        /// </summary>
        public int ItemId { get { return item == null ? 0 : item.id; } }

        public void UpdateItem(int count)
        {
            var userItem = AreaBattleManager.Data.UserItems[count];
            Setup(userItem);
        }

        private void Setup(UserItem userItem)
        {
            item = userItem.TryItem();
            quantity = userItem.quantity;
            itemIcon.sprite = ItemIcon.GetIcon(item.id);
            // Items with a quantity of zero or less are drawn at 30 percent opacity.
            itemIcon.color = new Color(1f, 1f, 1f, 0 >= quantity ? 0.3f : 1f);
            itemIcon.SetNativeSize();

            itemName.text = item.name;
            effectValue.text = item.condition_effect_percentage.ToString();

            // For example, a condition type of "Attack" gives the key
            // "text_item_indication_attack".
            var iconKey = "text_item_indication_" + item.condition_type.ToLower();
            effectType.sprite = AreaBattleManager.Asset.ExternalSprite(iconKey);
            effectType.SetNativeSize();

            buttonEvent.SetTaboo(userItem.quantity < 1);

            var selected = AreaBattleManager.Data.SelectItemIds.Contains(item.id);
            Select(selected);
            // A normalized time of 1 jumps straight to the end of the On or Off state, so a reused
            // row shows its state without replaying the transition.
            animator.Play(!selected ? "Off" : "On", 0, 1f);
        }

        public void SetScrollView(UIScrollView scrollView)
        {
            dragView.scrollView = scrollView;
        }

        public void Select(bool value)
        {
            // Nothing changes while the animator is inactive or disabled, not even the count text.
            if (animator.isActiveAndEnabled)
            {
                if (value)
                {
                    flameImage.sprite = flameSprites[1];
                    itemCount.text = (quantity - 1).ToString(); // 先に＋１するので－１
                }
                else
                {
                    flameImage.sprite = flameSprites[0];
                    itemCount.text = quantity.ToString();
                }

                animator.SetBool("selected", value);
            }
        }

        public void OnSelect()
        {
            AreaBattleManager.Front.ItemSelect.Select(item);
        }
    }
}
