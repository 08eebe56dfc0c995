/*
 * Gacha task that asks the user to confirm a draw before it goes ahead. Free and ticket draws show
 * the confirm dialog at once. A payment draw first asks the API for a transaction id under a
 * loading indicator and shows the dialog when the response arrives. A yes ends the action; a no
 * resets the plan, or clears the whole draw state for a free or payment draw on a Sequential plan.
 */
using UnityEngine;
using Nordatro;

namespace GachaEngine.Task
{
    public class ActionConfirm : GachaActionTask
    {
        public Type type;

        protected override string info { get { return type + "Confirm"; } }
        
        protected override void OnExecute()
		{
            if (type == Type.Free)
            {
                GachaScene.UIFront.Confirm.Show(OnFreeConfirm);
            }
            else if (type == Type.Payment)
            {
                SceneFront.TryShowLoading(true);
                // Zeroed before the request so OnPaymentConfirm cannot accept an id left over from
                // an earlier transaction.
                DrawGacha.Instance.TransactionId = 0;
                var gachaId = DrawGacha.Instance.GachaId;
                ApiCall.ConfirmPaymentGacha(gachaId, OnTransaction);
            }
            else if(type == Type.Ticket)
            {
                GachaScene.UIFront.Confirm.Show(OnTicketConfirm);
            }
		}

        private void OnTransaction(ApiCall.GachaConfirmResponse response)
        {
            DrawGacha.Instance.TransactionId = response.transaction_id;
            GachaScene.UIFront.Confirm.Show(OnPaymentConfirm);
            SceneFront.TryShowLoading(false);
        }

        private void OnFreeConfirm(bool isYes)
        {
            if(isYes)
            {
                EndAction();
            }
            else
            {
                CancelAction();
            }
        }

        private void OnPaymentConfirm(bool isYes)
        {
            // A yes still cancels unless the confirm call returned a positive transaction id.
            if(isYes && 0 < DrawGacha.Instance.TransactionId)
            {
                EndAction();
            }
            else
            {
                CancelAction();
            }
        }
        
        private void OnTicketConfirm(bool isYes)
        {
            if(isYes)
            {
                EndAction();
            }
            else
            {
                // Refusing a ticket draw only resets the plan; it never clears the draw state,
                // even on a Sequential plan.
                DrawGacha.Instance.ResetPlan();
            }
        }

        private void CancelAction()
        {
            var gacha = DrawGacha.Instance;
            // A Sequential plan replaces the singleton with a fresh DrawGacha, dropping the
            // selection, result and asset references. Any other plan keeps the selection and only
            // returns PlanType to None.
            if(gacha.PlanType == GachaPlanType.Sequential)
            {
                DrawGacha.Clear();
            }
            else
            {
                gacha.ResetPlan();
            }
        }

        public enum Type
        {
            Free,
            Payment,
            Ticket,
        }
    }
}
