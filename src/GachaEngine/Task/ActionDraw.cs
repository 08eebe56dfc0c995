/*
 * Gacha task that performs the draw chosen by type. It shows the loading indicator and runs a
 * coroutine that calls the matching draw API and stores the response in DrawGacha.Instance.Result.
 * The coroutine then deducts the cost from the local ruby or diamond count, or from the ticket
 * item's quantity, and the action ends when it finishes.
 */
using UnityEngine;
using System.Collections;
using Nordatro;

namespace GachaEngine.Task
{

    public class ActionDraw : GachaActionTask
    {
        public Type type;

        protected override string info { get { return type + "Draw"; } }

        private IEnumerator drawGacha;
        
        protected override void OnExecute()
		{
            Nordatro.SceneFront.TryShowLoading(true);
            switch (type)
            {
                case Type.Free:
                    drawGacha = FreeGachaDraw();
                    break;

                case Type.Payment:
                    drawGacha = PaymentGachaDraw();
                    break;

                case Type.Ticket:
                    drawGacha = TicketGachaDraw();
                    break;
            }
        }

        protected override void OnUpdate()
		{
            if (drawGacha != null && !drawGacha.MoveNext())
            {
                drawGacha = null;
            }
            // Also ends at once if no coroutine was created for the type.
            if(drawGacha == null)
            {
                EndAction();
            }
        }

        private IEnumerator FreeGachaDraw()
        {
            var draw = DrawGacha.Instance;
            Debug.LogFormat("FreeGachaDraw : {0}", draw.GachaId);
            var isDraw = true;
            ApiCall.DrawGacha(draw.GachaId, draw.DrawCount, (Model.GachaResult result)=>
            {
                DrawGacha.Instance.Result = result;
                isDraw = false;
            });
            // Waits for the API callback, which stores the result and clears isDraw.
            while(isDraw) { yield return null; }
            // Ruby is deducted locally only after the response arrives, by the DrawPrice of the
            // selected draw type.
            Menu.UserManager.ruby -= draw.DrawPrice;
        }

        private IEnumerator PaymentGachaDraw()
        {
            var draw = DrawGacha.Instance;
            Debug.LogFormat("PaymentGachaDraw : {0}", draw.GachaId);
            var isDraw = true;
            ApiCall.DrawPaymentGacha(draw.GachaId, draw.TransactionId, (Model.GachaResult result)=>
            {
                DrawGacha.Instance.Result = result;
                isDraw = false;
            });
            while(isDraw) { yield return null; }
            // Payment draws send the TransactionId set in ActionConfirm and deduct diamonds rather
            // than ruby.
            Menu.UserManager.diamond -= draw.DrawPrice;
        }

        private IEnumerator TicketGachaDraw()
        {
            var draw = DrawGacha.Instance;
            // A MultiTicket plan uses 10 tickets and any other plan uses 1; the same count is sent
            // to the API and later subtracted from the item.
            var count = draw.PlanType == GachaPlanType.MultiTicket ? 10 : 1;
            Debug.LogFormat("TicketGachaDraw : {0}", draw.GachaId);
            var isDraw = true;
            ApiCall.DrawGachaByTicket(draw.ItemId, count, (Model.GachaResult result)=>
            {
                DrawGacha.Instance.Result = result;
                isDraw = false;
            });
            while(isDraw) { yield return null; }
            var userItem = System.Array.Find(GachaScene.State.UserItems, i => i.item_id == draw.ItemId);
            // Example: a MultiTicket draw takes an item quantity of 12 down to 2.
            userItem.quantity -= count;
        }

        public enum Type
        {
            Free,
            Payment,
            Ticket,
        }
    }
}
