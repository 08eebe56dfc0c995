/*
 * Single-draw and ten-draw ticket buttons. Setup stores the item id and an optional gacha group,
 * then greys out and blocks each button by owned quantity. Each click handler hands the id and a
 * ticket plan to the DrawGacha singleton and selects the stored group when there is one.
 */
using Global.UI;
using Nordatro;
using Nordatro.UI;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
    public class TicketButton : MonoBehaviour
    {
        [SerializeField] private Image singleImage;
        [SerializeField] private Image multiImage;
        [SerializeField] private ButtonEvent singleButton;
        [SerializeField] private ButtonEvent multiButton;

        private int itemId;
        private GachaGroupData gachaGroup;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(UserItem userItem, GachaGroupData group = null)
        {
            itemId = userItem.item_id;
            gachaGroup = group;
            // The single draw needs one ticket and the multi draw ten. For example, a quantity of
            // 5 leaves single white and usable and multi grey and blocked.
            if (1 <= userItem.quantity)
            {
                singleImage.color = Color.white;
                singleButton.SetTaboo(false);
            }
            else
            {
                singleImage.color = Color.gray;
                singleButton.SetTaboo(true);
            }
            if (10 <= userItem.quantity)
            {
                multiImage.color = Color.white;
                multiButton.SetTaboo(false);
            }
            else
            {
                multiImage.color = Color.gray;
                multiButton.SetTaboo(true);
            }
        }

        public void OnSingleGacha()
        {
            DrawGacha drawGacha = DrawGacha.Instance;
            drawGacha.ItemId = itemId;
            drawGacha.SelectPlan(GachaPlanType.SingleTicket);
            // Without a group only the item and plan are set; no gacha is selected from here.
            if (gachaGroup != null) drawGacha.SelectGacha(gachaGroup, GachaDrawType.None);
        }

        public void OnMultiGacha()
        {
            DrawGacha drawGacha = DrawGacha.Instance;
            drawGacha.ItemId = itemId;
            drawGacha.SelectPlan(GachaPlanType.MultiTicket);
            if (gachaGroup != null) drawGacha.SelectGacha(gachaGroup, GachaDrawType.None);
        }
    }
}
