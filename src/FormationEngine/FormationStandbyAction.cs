/*
 * Formation task for the idle state. On execute it turns the formation UI off: cameras, headers,
 * sort controls, roots and scrollbars. It also refreshes both makers and destroys textures and the
 * party scroll view. It then waits for startFlag, which FormationScene.LoadStart raises.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

namespace FormationEngine
{
	[NodeCanvas.Category("Formation")]
	public class FormationStandbyAction : ActionTask
	{
		protected override void OnExecute ()
		{
			SingletonMonoBehaviour<PartyMaker>.Instance.ReceiverActive(false);
			SingletonMonoBehaviour<WeaponMaker>.Instance.Refresh();
			SingletonMonoBehaviour<PartyMaker>.Instance.Refresh();
			SingletonMonoBehaviour<PartyMaker>.Instance.CameraAreaEnable(false);
			SingletonMonoBehaviour<WeaponMaker>.Instance.HeaderEnable(false);
			SingletonMonoBehaviour<WeaponMaker>.Instance.SortButtonEnable(false);
			SingletonMonoBehaviour<WeaponMaker>.Instance.MainCameraEnable(false);
			SingletonMonoBehaviour<PartyMaker>.Instance.RootEnable(false);
			SingletonMonoBehaviour<WeaponMaker>.Instance.DestroyTextures();
			SingletonMonoBehaviour<PartyMaker>.Instance.SortCameraEnable(false);
			SingletonMonoBehaviour<FormationSceneManager>.Instance.HeaderObjectEnable(false);
			SingletonMonoBehaviour<WeaponMaker>.Instance.DestroyTextures();
			SingletonMonoBehaviour<PartyMaker>.Instance.DestroyScrollVew();
			SingletonMonoBehaviour<JobMaker>.Instance.ScrollbarRootEnable(false);
			SingletonMonoBehaviour<FormationSceneManager>.Instance.SortRootEnable(false);
		}

		protected override void OnUpdate ()
		{
			// EndAction finishes this task. FormationScene.SetEnable(false) clears startFlag
			// again, so a later standby waits once more.
			if(SingletonMonoBehaviour<FormationSceneManager>.Instance.startFlag)
			{
				EndAction();
			}
		}

		protected override void OnStop ()
		{
		}
	}
}
