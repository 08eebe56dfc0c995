/*
 * Formation task for the job list. On execute it enables the party camera area, calls MakeJobs,
 * slides the job window in, and turns on the job camera, the party receiver, the sort button and
 * the scrollbars. On stop it turns the sort button, scrollbar and receiver off, calls
 * StopMakeFaces and JobCameraStop, and slides the window out. Both window tweens pass an empty
 * completion callback.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

namespace FormationEngine
{
	[NodeCanvas.Category("Formation")]
	public class FormationJobListAction : ActionTask
	{
		protected override void OnExecute ()
		{
			SingletonMonoBehaviour<PartyMaker>.Instance.CameraAreaEnable(true);
			SingletonMonoBehaviour<JobMaker>.Instance.MakeJobs();
			SingletonMonoBehaviour<JobMaker>.Instance.WindowTween(true, delegate(){
			});
			SingletonMonoBehaviour<JobMaker>.Instance.CameraActive(true);
			SingletonMonoBehaviour<PartyMaker>.Instance.ReceiverActive(true);
			SingletonMonoBehaviour<WeaponMaker>.Instance.SortButtonEnable(true);
			SingletonMonoBehaviour<JobMaker>.Instance.ScrollbarRootEnable(true);
			SingletonMonoBehaviour<WeaponMaker>.Instance.ScrollbarEnable(true);
			SingletonMonoBehaviour<WeaponMaker>.Instance.ResetScrollbar();
		}

		protected override void OnUpdate ()
		{
		}

		protected override void OnStop ()
		{
			SingletonMonoBehaviour<WeaponMaker>.Instance.SortButtonEnable(false);
			SingletonMonoBehaviour<JobMaker>.Instance.StopMakeFaces();
			SingletonMonoBehaviour<JobMaker>.Instance.JobCameraStop();
			SingletonMonoBehaviour<WeaponMaker>.Instance.ScrollbarEnable(false);
			SingletonMonoBehaviour<PartyMaker>.Instance.ReceiverActive(false);

			SingletonMonoBehaviour<JobMaker>.Instance.WindowTween(false, delegate(){
			});

		}
	}
}
