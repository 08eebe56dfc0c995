/*
 * Resumes pending store transactions for every pack in the current list. OnUpdate steps the
 * Restore enumerator by hand once per graph update, without StartCoroutine, and drops it when it
 * finishes. An Error result sends StoreClose, and any other result ends the action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model;
using Store;

namespace PurchaseEngine
{
	public class PurchaseRestoreAction : PurchaseActionTask {
		
		private IEnumerator restore;

		protected override string info {
			get {
				return "Restore";
			}
		}

		protected override void OnExecute()
		{
			restore = Restore();
		}

		protected override void OnUpdate()
		{
			if (restore != null && !restore.MoveNext()) {
				restore = null;
			}
		}

		IEnumerator Restore()
		{
			List<string> productIds = new List<string> ();
			// Diamonds must already be set, which PurchaseStoreLoadAction does before it sends
			// Restore.
			foreach (DiamondPack diamond in task.Diamonds) {
				productIds.Add (diamond.product_id);
			}

			Store.Purchase.State state = Store.Purchase.State.Resume;
			Manager.ResumeEnqueue (productIds, (Store.Purchase.State result)=>{
				state = result;
			});

			// Resume is both the initial value and the pending marker, so the loop exits when the
			// callback reports any other state.
			while (state == Store.Purchase.State.Resume) {
				yield return null; //購入成功・購入失敗しなければループする
			}

			switch (state) {
			case Store.Purchase.State.Error:
				SendEvent (PurchaseSendKey.StoreClose);
				break;
			default:
				EndAction ();
				break;
			}
		}
	}
}
