/*
 * Shows the action-tab message feed for the selected area and lets the player spend magic power to
 * cheer another player's battle. FetchMessages asks the server for messages since the last fetch.
 * ShowMessages pushes them into the camera scroll and refreshes the pub and area labels, the cheer
 * cost and the reload interval. Picking a message opens a confirm popup. Confirming calls the
 * cheer API, and its result closes the confirm popup, opens a result popup and copies the returned
 * ruby amount into the user manager.
 */
namespace ChatEngine
{
    using System;
    using Model;
    using UnityEngine;

    public class ActionView : ViewBase
    {
        /// <summary>
        /// NGUI color codes, inserted as [rrggbb] tags around the cost, the player name and the
        /// ruby drop in the popup texts.
        /// </summary>
        private const string mpColor = "ca63c7";
        private const string nameColor = "ff914d";
        private const string rubyColor = "e31325";

        [SerializeField]
        private CheerConfirmPopup cheerConfirmPopup;
        [SerializeField]
        private CheerResultPopup cheerResultPopup;
        [SerializeField]
        private UILabel pubNameLabel;
        [SerializeField]
        private UILabel areaNameLabel;

        private int cheerMpCost;

        public override void Show()
        {
            base.Show();
            // The message form is disabled on this tab, and the text_log_3 sprite is shown in its
            // place.
            Nordatro.SingletonMonoBehaviour<ChatScene>.Instance.Form.Disable("text_log_3");
        }

        protected override void FetchMessages()
        {
            var areaId = Nordatro.GameData.SelectArea;
            ApiCall.GetSallyMessages(areaId, lastFetchTime, ShowMessages);
            // This is updated after the request is issued, so the request carries the previous
            // fetch time and the next fetch starts from now.
            lastFetchTime = DateTime.Now.UnixTime();
        }

        private void ShowMessages(MessageList messageList)
        {
            cameraScroll.ShowMessages(messageList);
            pubNameLabel.text = messageList.area.pub_name;
            areaNameLabel.text = messageList.area.name;
            // The cost is kept so the confirm popup, which is built later, can quote the value
            // from the latest fetch.
            cheerMpCost = messageList.cheer_mp_cost;
            reloadInterval = messageList.reload_interval;
        }

        public override void ShowCheerConfirmPopup(Model.Message message)
        {
            // A battle_session_id of -1 marks a message with no battle to cheer, so no popup
            // opens.
            if (message.battle_session_id == -1) return;

            var text = string.Format("もちもっち？（[{0}]魔力{1}[-]を消費して、[{2}]{3}[-]さんの戦いの成功をお祈りするモチ？）", mpColor, cheerMpCost, nameColor, message.name);
            // The cheer request is sent only when the popup runs its request action.
            cheerConfirmPopup.Show("祈り確認", text, () => CheerBattle(message));
        }

        private void CheerBattle(Model.Message message)
        {
            ApiCall.CheerBattle(message.battle_session_id, (Model.CheerResult result) => CheerFinished(message, result));
        }

        private void CheerFinished(Model.Message message, Model.CheerResult result)
        {
            // The result handler closes the confirm popup first, then opens the result popup and
            // stores the returned ruby total.
            cheerConfirmPopup.Hide();
            ShowResultPopup(message, result);
            Menu.UserManager.ruby = result.ruby_amount;
        }

        private void ShowResultPopup(Model.Message message, Model.CheerResult result)
        {
            var text = string.Empty;
            var title = string.Empty;
            var textKey = string.Empty;
            var error = result.error;
            // An empty error means success. The three named errors share a failure title and
            // sprite key. Any other value leaves the title, sprite key and text empty.
            switch (error)
            {
                case "":
                    title = "祈り完了";
                    textKey = "text_log_pray_success";
                    text = string.Format("ももっちもち？（[{0}]{1}[-]さんへ祈りが届いて、空から[{2}]{3}ルビー[-]落ちてきたモチ!!）", nameColor, message.name, rubyColor, result.drop_ruby);
                    break;
                case "TooLate":
                    title = "祈り失敗";
                    textKey = "text_log_pray_error";
                    text = string.Format("ももっちもち（[{0}]{1}[-]さんへ祈りを送ろうとしたけど、もうバトルが終わってたモチ!!）", nameColor, message.name);
                    break;
                case "MpShort":
                    title = "祈り失敗";
                    textKey = "text_log_pray_error";
                    text = string.Format("ももっちもち（MPが足りなかったモチ!!）", nameColor, message.name);
                    break;
                case "AlreadyCheered":
                    title = "祈り失敗";
                    textKey = "text_log_pray_error";
                    text = string.Format("ももっちもち（[{0}]{1}[-]さんへは、もう祈り済みだったモチ!!）", nameColor, message.name);
                    break;
            }

            // textKey is passed to the result popup as its header sprite name.
            cheerResultPopup.Show(title, textKey, text);
        }
    }
}
