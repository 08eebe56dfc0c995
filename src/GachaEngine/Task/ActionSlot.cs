/*
 * Runs one step of the slot-machine flow in the gacha scene, chosen by the public type field.
 * OnExecute picks a coroutine for the step, and OnUpdate advances it once per call until it
 * finishes, then ends the action; OnceMore does its work at once and sets no coroutine, so the
 * action ends on its first update. The steps share GachaScene.State: loading stores the machine
 * list and resets SlotId to 0, selecting reads SlotId, and drawing reads SlotId and SlotCount and
 * writes updated user items back into the stored list. Select, Draw and OnceMore read SlotList, so
 * Load must have filled it first.
 */
namespace GachaEngine.Task
{
    using GachaEngine.UI;
    using Nordatro;
    using Model;
    using System;
    using System.Collections;
    using UnityEngine;
    using XUI = GachaEngine.UI;

    public class ActionSlot : GachaActionTask
    {
        /// <summary>
        /// Chooses the step; List, Show and Result match no branch in OnExecute, so with those
        /// values the action ends on its first update without doing anything.
        /// </summary>
        public Type type;
        IEnumerator enumerator;

        protected override string info { get { return "Slot" + type; } }

        protected override void OnExecute()
        {
            // The checks are separate ifs, but each tests a distinct value, so at most one branch
            // runs.
            if (type == Type.Load) { enumerator = SlotLoad(); }
            if (type == Type.Select) { enumerator = SlotSelect(); }
            if (type == Type.ListBack) { enumerator = ListBack(); }
            if (type == Type.SaleBack) { enumerator = SaleBack(); }
            if (type == Type.Draw) { enumerator = SlotDraw(); }
            if (type == Type.OnceMore) { OnceMore(); }
        }

        /// <summary>
        /// Steps the coroutine once per call; when MoveNext reports the end, or no coroutine was
        /// set, the action is ended in that same call.
        /// </summary>
        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext()) { enumerator = null; }
            }
            if (enumerator == null) { EndAction(); }
        }

        IEnumerator SlotLoad()
        {
            SceneFront.TryShowLoading(true, true);

            SlotMachineList list = null;
            // The reply arrives through the callback; the icon load runs meanwhile, and the loop
            // below then waits for the list, so both are done before the list UI is built.
            ApiCall.GetSlotMachines(delegate (SlotMachineList call) { list = call; });

            var loadIcon = GachaScene.Asset.LoadSlotIcon();
            while (loadIcon.MoveNext()) { yield return null; }

            while (list == null) { yield return null; }

            GachaScene.State.SlotList = list;
            // Every load resets the selection to 0; a list row's OnSlot sets the chosen id later.
            GachaScene.State.SlotId = 0;

            GachaScene.UIFront.SlotList.SetActive(true);
            GachaScene.UIFront.SlotList.Setup();

            SceneFront.TryShowLoading(false, true);
        }

        IEnumerator SlotSelect()
        {
            GachaSelect select = GachaScene.UISelect;

            select.EnableReceiver(true);
            select.Paginate.SetShow(false);
            select.Maker.SwitchMotion(SwitchType.LeftOut);

            int id = GachaScene.State.SlotId;
            var machines = GachaScene.State.SlotList.slot_machines;
            // Finds the machine by the id stored in state, then the user's holding of the item
            // that machine's cost uses; both are passed to the machine view as found.
            var slot = machines.FindData(s => s.id == id);
            var uItems = GachaScene.State.SlotList.user_items;
            var uItem = uItems.FindData(ui => ui.item_id == slot.cost.item_id);;

            GachaScene.UIFront.Menu.SetActive(false);
            GachaScene.UIFront.SlotList.SetActive(false);

            GachaScene.UISelect.SlotMachine.SetActive(true);
            GachaScene.UISelect.SlotMachine.Setup(slot, uItem);

            // The receiver enabled at the start is turned off only after the selection maker's
            // left-out motion reports it hidden.
            while (!select.Maker.IsHide) { yield return null; }

            select.EnableReceiver(false);
        }

        IEnumerator ListBack()
        {
            GachaSelect select = GachaScene.UISelect;

            select.EnableReceiver(true);
            select.Paginate.SetShow(true);
            select.Maker.SwitchMotion(SwitchType.LeftIn);

            GachaScene.UISelect.SlotMachine.Close();
            GachaScene.UIFront.Menu.SetActive(true);

            // Mirrors SlotSelect: the slot list is shown again only once the left-in motion has
            // finished.
            while (!select.Maker.IsShow) { yield return null; }

            GachaScene.UIFront.SlotList.SetActive(true);
            select.EnableReceiver(false);
        }

        IEnumerator SaleBack()
        {
            // Yields once, so the list is hidden and BackSale sent on the second update rather
            // than the first.
            yield return null;

            GachaScene.UIFront.SlotList.SetActive(false);
            GachaScene.State.SendEvent(GachaSendKey.BackSale);
        }

        IEnumerator SlotDraw()
        {
            SceneFront.TryShowLoading(true, true);

            int id = GachaScene.State.SlotId;
            int count = GachaScene.State.SlotCount;
            GachaScene.UISelect.SlotMachine.Close();

            SlotMachineResult mResult = null;
            // The id and count are read from state before the request, and the loop waits for the
            // callback to fill mResult.
            ApiCall.DrawSlotMachine(id, count, delegate (SlotMachineResult res) { mResult = res; });
            while (mResult == null) { yield return null; }

            var list = GachaScene.State.SlotList.user_items;
            var results = mResult.user_items;

            // Each returned item replaces the stored entry with the same item_id; an index below 0
            // is ignored, so the stored list never grows. Example: stored items 10 and 20 with
            // returned items 20 and 30 replace only the entry for 20.
            for (int i = 0; i < results.Length; ++i)
            {
                var item = results[i];
                int index = list.FindDataIndex(ui => ui.item_id == item.item_id);
                if (0 <= index) { list[index] = item; }
            }

            // The four currency totals are overwritten with the amounts from the result, not added
            // to.
            Menu.UserManager.ruby = mResult.ruby_amount;
            Menu.UserManager.emerald = mResult.emerald_amount;
            Menu.UserManager.medal = mResult.medal_amount;
            Menu.UserManager.diamond = mResult.diamond_amount;

            GachaScene.UIFront.Menu.SetActive(true);
            GachaScene.UIFront.SlotResult.SetActive(true);
            GachaScene.UIFront.SlotResult.Setup(mResult);

            SceneFront.TryShowLoading(false, true);
        }

        /// <summary>
        /// Reopens the machine for the current SlotId with no coroutine and no wait on any motion;
        /// the lookups match SlotSelect, but the slot list's visibility is left unchanged.
        /// </summary>
        public void OnceMore()
        {
            int id = GachaScene.State.SlotId;
            var machines = GachaScene.State.SlotList.slot_machines;
            var slot = machines.FindData(s => s.id == id);
            var uItems = GachaScene.State.SlotList.user_items;
            var uItem = uItems.FindData(ui => ui.item_id == slot.cost.item_id);

            GachaScene.UIFront.Menu.SetActive(false);

            GachaScene.UISelect.SlotMachine.SetActive(true);
            GachaScene.UISelect.SlotMachine.Setup(slot, uItem);
        }

        public enum Type
        {
            Load,
            List,
            Select,
            ListBack,
            Show,
            Draw,
            Result,
            SaleBack,
            OnceMore,
        }
    }
}
