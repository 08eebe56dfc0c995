/*
 * One row of the gift list: Setup shows a gift's sprite, name, message, quantity and creation
 * time, and OnReceive shows loading and stores the gift's id in gift_gid.
 */
using Nordatro;
using Menu;
using Model;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GiftEngine.UI
{
    public class GiftItem : MonoBehaviour
    {
        [SerializeField]
        private Image uiBox;
        [SerializeField]
        private Image uiItem;
        [SerializeField]
        private Text uiName;
        [SerializeField]
        private Text uiMessage;
        [SerializeField]
        private Text uiDate;
        [SerializeField]
        private Text uiQuantity;
        private string gid;

        public void Setup(UserGift gift)
        {
            // created_time is Unix seconds; it is converted to local time and shown as month/day
            // hour:minute.
            DateTime uTimeToLocalTime = DateTimeExtensions.unixEpoch.AddSeconds(gift.created_time).ToLocalTime();
            bool flag = false;
            // The box frame is shown only for the Job and Weapon types.
            flag |= (gift.type == "Job");
            flag |= (gift.type == "Weapon");
            this.uiBox.enabled = flag;
            this.gid = gift.gid;
            this.uiItem.sprite = GiftManager.Asset.GetItemSprite(gift);
            this.uiName.text = gift.name;
            this.uiMessage.text = gift.message;
            this.uiQuantity.text = gift.quantity.ToString();
            this.uiDate.text = uTimeToLocalTime.ToString("MM/dd HH:mm");
        }

        public void OnReceive()
        {
            SceneFront.TryShowLoading(true);
            // Writes to the FSM blackboard, where ActionReceive reads the id.
            GiftManager.State.ReceiveGift = this.gid;
        }
    }
}
