/*
 * Formation task for the job sort view. Execute turns on JobMaker's sort UI and sort camera, and
 * stop turns both off again. It never calls EndAction itself.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

namespace FormationEngine
{
	[NodeCanvas.Category("Formation")]
	public class FormationJobSortAction : ActionTask
	{
		protected override void OnExecute ()
		{
			SingletonMonoBehaviour<JobMaker>.Instance.SortEnable(true);
			SingletonMonoBehaviour<JobMaker>.Instance.SortCameraEnable(true);
		}

		protected override void OnUpdate ()
		{
		}

		protected override void OnStop ()
		{
			SingletonMonoBehaviour<JobMaker>.Instance.SortEnable(false);
			SingletonMonoBehaviour<JobMaker>.Instance.SortCameraEnable(false);
		}
	}
}
