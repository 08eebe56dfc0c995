/*
 * Starts the platform purchase for the selected pack and turns its outcome into a state-machine
 * event. If no pack matches the selected product id, the action ends without buying and leaves the
 * loading overlay showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Store;
using Model;
using Nordatro;

namespace PurchaseEngine
{
	public class PurchaseExecutionAction : PurchaseActionTask {

		protected override string info {
			get {
				return "Execution";
			}
		}

		protected override void OnExecute()
		{
			SceneFront.TryShowLoading(true, true);
			DiamondPack diamond = task.SelectDiamond ();
			if (diamond != null) {
				StartCoroutine (Purchase (diamond));
			} else {
				EndAction ();
			}
		}

		IEnumerator Purchase(DiamondPack diamond)
		{
			Store.Purchase.State state = Store.Purchase.State.Buy;
			// The callback is the only writer of state; Buy doubles as the pending value, so the
			// loop below waits until the callback reports some other state.
			Store.Manager.PayEnqueue(diamond.id, diamond.product_id, (Store.Purchase.State result)=>{
				state = result;
			});

			while (state == Store.Purchase.State.Buy) {
				yield return null; //購入成功・購入失敗しなければループする
			}

			// Cancel, Error and Success map to events of the same name, and any other state is
			// reported as Error.
			switch (state) {
			case Store.Purchase.State.Cancel:
				SendEvent (PurchaseSendKey.Cancel);
				break;
			case Store.Purchase.State.Error:
				SendEvent (PurchaseSendKey.Error);
				break;
			case Store.Purchase.State.Success:
				SendEvent (PurchaseSendKey.Success);
				break;
			default:
				SendEvent (PurchaseSendKey.Error);
				break;
			}

			yield break;
		}
	}
}
