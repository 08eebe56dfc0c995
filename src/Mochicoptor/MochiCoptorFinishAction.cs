/*
 * Finish state task: on entry it shows the result popup and hides the finish button. On each
 * update where the manager's playFinished flag is set, it runs the manager callback, and it clears
 * the flag on stop.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace Mochicoptor
{
	[Category("Mochicoptor")]
	public class MochiCoptorFinishAction : ActionTask
	{
		protected override void OnExecute ()
		{
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.UI.PopupEnable(true);
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.UI.FinishButtonEnable(false);
		}
		protected override void OnUpdate ()
		{
			if(Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.playFinished){
				Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.ExecuteCallback();
			}
		}

		protected override void OnStop ()
		{
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.playFinished = false;
		}
	}

}
