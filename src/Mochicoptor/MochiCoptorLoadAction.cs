/*
 * Starts the parts texture load as a coroutine and ends once TkeoCopterUI.PartsLoad sets
 * loadFinish. Clearing that flag on stop lets a later load be awaited again.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace Mochicoptor
{
	[Category("Mochicoptor")]
	public class MochiCoptorLoadAction : ActionTask
	{
		protected override void OnExecute ()
		{
			StartCoroutine(Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.UI.PartsLoad());
		}

		protected override void OnUpdate ()
		{
			if(Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.loadFinish){
				EndAction();
			}
		}

		protected override void OnStop ()
		{
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.loadFinish = false;
		}
	}

}
