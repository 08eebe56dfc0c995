/*
 * Condition that becomes true once the shop scene is disabled, but never while the state machine
 * is in its Wait state.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Nordatro;

namespace PurchaseEngine
{
	[Category("Maken/Purchase")]
	public class PurchaseEndCondition : ConditionTask {

		protected PurchaseTask task;

		protected override string info {
			get {
				return "NotActive";
			}
		}

		protected override string OnInit(){
			task = ownerSystem.agent.GetComponent<PurchaseTask>();
			return null;
		}

		protected override bool OnCheck(){
			// In Wait the check fails no matter what the scene flag says, so the flow cannot end
			// from Wait.
			if (task.IsWait) {
				return false;
			}
			return !SingletonMonoBehaviour<DiamondShopScene>.Instance.IsEnable;
		}
	}
}
