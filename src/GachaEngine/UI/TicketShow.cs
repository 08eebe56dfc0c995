/*
 * Detail view for a single ticket. Setup sets the character sprite from the scene's menu assets
 * and fills both the draw buttons and a ticket row from the same UserItem. It then disables that
 * row's drag and tap so the row only displays.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
    public class TicketShow : GachaSwitch
    {
        [SerializeField] private Image bukidas;
        [SerializeField] private TicketItem ticketItem;
        [SerializeField] private TicketButton ticketButton;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(Model.UserItem userItem)
        {
            // ブキなんとかさん
            bukidas.sprite = GachaScene.Asset.GachaMenu("chara_ticket_bukidas");
            bukidas.SetNativeSize();

            ticketButton.Setup(userItem);
            ticketItem.Setup(userItem);

            // アイテムボタン使用不可
            ticketItem.ButtonEnable(false);
        }
    }
}
