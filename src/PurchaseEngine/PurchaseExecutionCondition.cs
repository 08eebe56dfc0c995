/*
 * Condition that is true while PurchaseTask holds a non-empty product id; SetProductId sets that
 * id and each store load clears it.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace PurchaseEngine
{
	[Category("Maken/Purchase")]
	public class PurchaseExecutionCondition : ConditionTask {

		protected PurchaseTask task;

		protected override string info {
			get {
				return "Select?";
			}
		}

		protected override string OnInit(){
			task = ownerSystem.agent.GetComponent<PurchaseTask>();
			return null;
		}

		protected override bool OnCheck(){
			return task.HasProductId();
		}
	}
}
