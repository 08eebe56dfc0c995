/*
 * Graph action for ticket draws, choosing one of four coroutines by its type field. ListLoad
 * fetches the user's ticket items and stores them in GachaScene.State.UserItems, which Select
 * later searches for the chosen item. Select and ListBack slide the ticket detail panel in and out
 * over the maker, and SaleBack closes the list and sends BackSale. OnExecute steps the chosen
 * coroutine once right away, OnUpdate steps it each frame, and ending the action is left to the
 * coroutines.
 */
using Nordatro;
using Nordatro.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GachaEngine.UI;

namespace GachaEngine.Task
{
    public class ActionTicket : GachaActionTask
    {
        public enum Type
        {
            None,
            ListLoad,
            SaleBack,
            Select,
            ListBack
        }

        public Type type;

        IEnumerator enumerator;

        protected override string info
        {
            get
            {
                return "Ticket [" + type.ToString() + "]";
            }
        }

        protected override void OnExecute()
        {
            SceneManager.TryAction(scene => scene.BackButton.IsEnable = true);

            switch (type)
            {
                case Type.ListLoad: enumerator = ListLoad(); break;
                case Type.SaleBack: enumerator = SaleBack(); break;
                case Type.Select: enumerator = Select(); break;
                case Type.ListBack: enumerator = ListBack(); break;
                default: enumerator = null; break;
            }

            // Stepping here makes SaleBack run its whole body, event included, inside OnExecute.
            if (enumerator != null)
            {
                enumerator.MoveNext();
            }
        }

        /// <summary>
        /// OnUpdate never calls EndAction; with type None nothing ends the action.
        /// </summary>
        protected override void OnUpdate()
        {
            if (enumerator != null && !enumerator.MoveNext())
            {
                enumerator = null;
            }
        }

        protected override void OnStop()
        {
            SceneManager.TryAction(scene => scene.BackButton.IsEnable = false);
        }

        IEnumerator ListLoad()
        {
            SceneFront.TryShowLoading(true);
            Model.UserItemList items = null;

            ApiCall.GetTicketUserItems(data =>
            {
                items = data;
            });

            while (items == null)
            {
                yield return null;
            }

            // Stored for Select, which looks items up by id.
            GachaScene.State.UserItems = items.user_items;
            GachaScene.UIFront.TicketList.SetActive(true);
            // The list is set up from the item count only.
            GachaScene.UIFront.TicketList.Setup(items.user_items.Length);
            SceneFront.TryShowLoading(false);
            EndAction();
        }

        IEnumerator SaleBack()
        {
            GachaScene.UIFront.TicketList.SetActive(false);
            GachaScene.State.SendEvent(GachaSendKey.BackSale);
            // SaleBack does not call EndAction; the BackSale event moves the graph on.
            yield break;
        }

        IEnumerator Select()
        {
            GachaScene.UISelect.EnableReceiver(true);
            GachaScene.UIFront.TicketList.SetActive(false);
            var itemId = DrawGacha.Instance.ItemId;
            // Array.Find gives the default value when no item has the drawn ItemId, and that value
            // goes to TicketShow.Setup.
            var userItem = Array.Find(GachaScene.State.UserItems, i => i.item_id == itemId);
            var select = GachaScene.UISelect;
            select.Paginate.SetShow(false);
            select.Maker.SwitchMotion(SwitchType.LeftOut);
            select.TicketShow.SetActive(true);
            select.TicketShow.Setup(userItem);
            select.TicketShow.SwitchMotion(SwitchType.RightIn);

            while (!select.Maker.IsHide)
            {
                yield return null;
            }

            while (!select.TicketShow.IsShow)
            {
                yield return null;
            }

            GachaScene.UISelect.EnableReceiver(false);
            EndAction();
        }

        /// <summary>
        /// Reverse of Select: the maker slides back in and the detail slides out, and the ticket
        /// list is shown again only after both motions finish.
        /// </summary>
        IEnumerator ListBack()
        {
            GachaScene.UISelect.EnableReceiver(true);
            var select = GachaScene.UISelect;
            select.Paginate.SetShow(true);
            select.Maker.SwitchMotion(SwitchType.LeftIn);
            select.TicketShow.SwitchMotion(SwitchType.RightOut);

            while (!select.Maker.IsShow)
            {
                yield return null;
            }

            while (!select.TicketShow.IsHide)
            {
                yield return null;
            }

            GachaScene.UIFront.TicketList.SetActive(true);
            GachaScene.UISelect.EnableReceiver(false);
            EndAction();
        }
    }
}
