/*
 * Reusable ticket row in a scrolling list. UpdateItem fills it from the scene state's UserItems at
 * the given index. Setup shows icon, name, description and count and blocks the button at zero
 * quantity. UseItem passes the item id to DrawGacha before sending the TicketSelect event.
 */
using Global.UI;
using Nordatro;
using Nordatro.UI;
using AssetLoad;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
    public class TicketItem : MonoBehaviour, IReuseItem
    {
        [SerializeField] private Image itemIcon;
        [SerializeField] private Text itemName;
        [SerializeField] private Text description;
        [SerializeField] private Text itemCount;
        [SerializeField] private UIDragScrollView dragView;
        [SerializeField] private BoxCollider boxCollider;
        [SerializeField] private ButtonEvent buttonEvent;

        private int itemId;

        /// <summary>
        /// count is an index into the state's UserItems, supplied by the reuse scroll when a row is
        /// recycled.
        /// </summary>
        public void UpdateItem(int count)
        {
            Setup(GachaScene.State.UserItems[count]);
        }

        // UI初期化
        public void Setup(Model.UserItem userItem)
        {
            itemIcon.sprite = ItemIcon.GetIconLarge(userItem.item_id);
            itemIcon.SetNativeSize();
            buttonEvent.SetTaboo(userItem.quantity == 0);
            itemId = userItem.item.id;
            itemName.text = userItem.item.name;
            description.text = userItem.item.description;
            itemCount.text = userItem.quantity.ToString();
        }

        public void SetScrollView(UIScrollView scrollView)
        {
            dragView.scrollView = scrollView;
            ButtonEnable(true);
        }

        /// <summary>
        /// Drag and collider are switched together, so a disabled row neither scrolls the list nor
        /// receives taps.
        /// </summary>
        public void ButtonEnable(bool value)
        {
            dragView.enabled = value;
            boxCollider.enabled = value;
        }

        // 押した時
        public void UseItem()
        {
            DrawGacha.Instance.ItemId = itemId;
            GachaScene.State.SendEvent(Task.GachaSendKey.TicketSelect);
        }
    }
}
