/*
 * State machine condition that passes only by event: OnCheck always returns false, and
 * OnCustomEvent yields true when the received string equals the name of the selected SceneSendKey.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace Mochicoptor
{
	[Category("Mochicoptor")]
	[LegacyNodeCanvas.Task.EventListener("OnCustomEvent")]
	public class MochiCoptorCondition : ConditionTask
	{
		[SerializeField]
		public MochicoptorManager.SceneSendKey sendKey;

		protected override string info {
			get {
				return "[" + sendKey.ToString() + "]";
			}
		}

		protected override bool OnCheck ()
		{

			return false;
		}

		public void OnCustomEvent(string receivedEvent){

			if(receivedEvent == sendKey.ToString()){
				this.YieldReturn(true);
			}
		}
	}

}
