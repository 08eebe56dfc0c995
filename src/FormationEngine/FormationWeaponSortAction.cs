/*
 * Formation task for the weapon sort view. Execute enables WeaponMaker's sort UI together with
 * JobMaker's sort camera, and stop disables both. It never ends itself.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

namespace FormationEngine
{
	[NodeCanvas.Category("Formation")]
	public class FormationWeaponSortAction : ActionTask
	{
		protected override void OnExecute ()
		{
			SingletonMonoBehaviour<WeaponMaker>.Instance.SortEnable(true);
			SingletonMonoBehaviour<JobMaker>.Instance.SortCameraEnable(true);
		}

		protected override void OnUpdate ()
		{
		}

		protected override void OnStop ()
		{
			SingletonMonoBehaviour<WeaponMaker>.Instance.SortEnable(false);
			SingletonMonoBehaviour<JobMaker>.Instance.SortCameraEnable(false);
		}
	}
}
