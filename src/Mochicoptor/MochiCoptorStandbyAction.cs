/*
 * Standby state task that hides the game root and ends once the manager's startFlag is set, as the
 * downloader setup does in the tutorial.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace Mochicoptor
{
	[Category("Mochicoptor")]
	public class MochiCoptorStandbyAction : ActionTask
	{
		protected override void OnExecute ()
		{
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.RootEnable(false);
		}

		protected override void OnUpdate ()
		{
			if(Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.startFlag){
				EndAction();
			}
		}

		protected override void OnStop ()
		{
			
		}
	}

}
