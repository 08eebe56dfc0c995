/*
 * Unlocks a repair bed with diamonds. A tap checks the balance, then asks either to spend
 * RequireItemCount diamonds on this bed or to go to the diamond shop. Unlocking takes two calls:
 * ConfirmDockOpen yields a transaction id that ExecuteDockOpen consumes. Its callback builds an
 * unlocked dock locally and updates this RepairDock, the diamond balance and RepairMaker's maps.
 * It then turns the next locked bed into the purchasable one, and a loading overlay covers the
 * whole exchange.
 */
using System;
using System.Linq;
using Nordatro;
using UnityEngine;

namespace RepairEngine
{
    public class OpenDock : MonoBehaviour
    {
        [SerializeField] private RepairDock repairDock;
        [SerializeField] private UIButton button;

        private void OnClick()
        {
            // A balance equal to the cost is enough to offer the unlock.
            if (Menu.UserManager.diamond >= repairDock.RequireItemCount)
                SceneFront.TryShowSelect(
                    "ダイヤ" + repairDock.RequireItemCount + "個で" + repairDock.dockSequence + "つ目のベッドを開放しますか？",
                    UnlockDock);
            else
                SceneFront.TryShowSelect("ダイヤが不足しています。ダイヤを購入しますか？",
                    v => { if (v) SceneManager.SendRootEvent(SceneSendKey.DiamondShop); });
        }

        private void BuyDiamond(bool value)
        {
            if (value) SceneManager.TrySendEvent(SceneSendKey.DiamondShop);
        }

        private void UnlockDock(bool value)
        {
            if (value)
            {
                SceneFront.TryShowLoading(true, true);
                ApiCall.ConfirmDockOpen(repairDock.dockSequence, FirstCallback);
            }
        }

        private void FirstCallback(ApiCall.ConfirmDockOpenResponse response)
        {
            ApiCall.ExecuteDockOpen(response.transaction_id, Callback);
        }

        private void Callback(Model.DockOpenResult response)
        {
            var dock = new Model.Dock();
            dock.sequence = repairDock.dockSequence;
            dock.locked = false;
            repairDock.Dock = dock;
            repairDock.UnlockDock();
            Menu.UserManager.diamond = response.diamond_amount;

            SingletonMonoBehaviour<RepairMaker>.Instance.docks[repairDock.dockSequence] = dock;
            SingletonMonoBehaviour<RepairMaker>.Instance.repairDockList[repairDock.dockSequence] = repairDock;

            //残りの解放されていないドックを数える
            var count = SingletonMonoBehaviour<RepairMaker>.Instance.repairDockList.Values
                .Where((v, i) => { return v.Dock.locked == true; })
                .Count();

            var sum = SingletonMonoBehaviour<RepairMaker>.Instance.repairDockList.Values
                .Count();

            if (count > 0)
            {
                // When unlocked beds come before locked ones in the values' order, this index is
                // the first locked bed: 5 beds with 3 still locked gives index 2, the third bed.
                var newSequence = sum - count;

                var newDock =
                    SingletonMonoBehaviour<RepairMaker>.Instance.repairDockList.Values.ToList()[newSequence];

                newDock.MakeLockedDock();
            }

            SceneFront.TryShowLoading(false, true);
        }
    }
}
