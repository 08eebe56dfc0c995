/*
 * Base class for purchase state-machine actions. OnInit caches the PurchaseTask on the graph's
 * agent, so subclasses can read shop data and send events back into the same state machine.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace PurchaseEngine
{
	[Category("Maken/Purchase")]
	public abstract class PurchaseActionTask : ActionTask
	{
		protected PurchaseTask task;

		protected override string OnInit()
		{
			task = ownerSystem.agent.GetComponent<PurchaseTask>();
			return null;
		}

		public void SendEvent(PurchaseSendKey key)
		{
			task.SendEvent(key);
		}
	}
}
