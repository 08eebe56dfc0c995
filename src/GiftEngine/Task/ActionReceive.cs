/*
 * FSM action that receives gifts, chosen by the gift_gid value: the Bulk text runs Bulk, and
 * anything else is treated as a gift id and handled by Single. Each path shows loading, waits for
 * the server reply, copies the returned currency amounts into Menu.UserManager, then shows a
 * confirm dialog and waits until it is closed. OnUpdate steps the chosen iterator and ends the
 * action when it finishes; the close callback turns loading back on before that happens.
 */
using Global;
using Nordatro;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System.Collections;
using UnityEngine;
using System;

namespace GiftEngine.Task
{
    public class ActionReceive : GiftActionTask
    {
        private IEnumerator receive;

        protected override string info
        {
            get
            {
                return "Receive";
            }
        }

        protected override void OnExecute()
        {
            if ("Bulk" == GiftManager.State.ReceiveGift)
            {
                this.receive = Bulk();
            }
            else
            {
                this.receive = Single();
            }
        }

        protected override void OnUpdate()
        {
            if (this.receive != null && !this.receive.MoveNext())
            {
                this.receive = null;
            }

            if (this.receive == null)
            {
                EndAction();
            }
        }

        private IEnumerator Single()
        {
            SceneFront.TryShowLoading(true);
            // Read once before the request, so the id used for the lookup matches the one sent.
            string gid = GiftManager.State.ReceiveGift;

            ReceiveGiftResult result = null;
            ApiCall.ReceiveUserGift(gid, res => result = res);

            while (result == null)
            {
                yield return null;
            }

            // Currency is updated before the gift lookup, so balances change even when the early
            // exit below is taken.
            this.SetUserManager(result);
            // Finds the gift in the list loaded earlier to get its icon and details for the
            // dialog.
            UserGift gift = Array.Find(GiftManager.Data.Gifts, g => g.gid == gid);
            SceneFront front = SceneFront.Instance;

            // With no matching gift or no SceneFront, the method ends without a dialog and the
            // action then ends.
            if (gift == null || front == null)
            {
                yield break;
            }

            SceneFront.TryShowLoading(false);
            bool isConfirm = true;

            // Closing the dialog sets isConfirm to false, which releases the wait below.
            Action closeAction = () =>
            {
                SceneFront.TryShowLoading(true);
                isConfirm = false;
            };

            // A non-empty error_message is shown in a plain confirm instead of the gift dialog.
            if (string.IsNullOrEmpty(result.error_message))
            {
                Sprite icon = GiftManager.Asset.GetItemSprite(gift);
                front.GiftConfirm.Show(result, gift, icon, closeAction);
            }
            else
            {
                front.ShowConfirm(result.error_message, closeAction);
            }

            while (isConfirm)
            {
                yield return null;
            }
        }

        private IEnumerator Bulk()
        {
            SceneFront.TryShowLoading(true);
            // timestamp 0 starts the first request; each reply's timestamp is sent back, and the
            // loop repeats while it is positive, so replies of 1500 then 0 make two requests.
            int timestamp = 0;
            int totalCount = 0;
            string errorMessage = null;
            ReceiveGiftResult result;

            do
            {
                result = null;

                ApiCall.ReceiveAllUserGifts(timestamp, res => result = res);

                while (result == null)
                {
                    yield return null;
                }

                timestamp = result.timestamp;
                // received_count is summed across all requests; only the last non-empty error
                // message is kept.
                totalCount += result.received_count;

                if (!string.IsNullOrEmpty(result.error_message))
                {
                    errorMessage = result.error_message;
                }

            } while (0 < timestamp);

            // The last reply is reused as the summary, with its count and error overwritten by the
            // totals.
            result.received_count = totalCount;
            result.error_message = errorMessage;

            this.SetUserManager(result);
            SceneFront front = SceneFront.Instance;

            if (front == null)
            {
                yield break;
            }

            SceneFront.TryShowLoading(false);
            bool isConfirm = true;

            Action closeAction = () =>
            {
                SceneFront.TryShowLoading(true);
                isConfirm = false;
            };

            front.GiftConfirm.Show(result, closeAction);

            while (isConfirm)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Overwrites the five balances with the amounts the server returned.
        /// </summary>
        private void SetUserManager(ReceiveGiftResult result)
        {
            Menu.UserManager.emerald = result.emerald_amount;
            Menu.UserManager.medal = result.medal_amount;
            Menu.UserManager.ruby = result.ruby_amount;
            Menu.UserManager.diamond = result.diamond_amount;
            Menu.UserManager.platinum = result.platinum_amount;
        }
    }
}
