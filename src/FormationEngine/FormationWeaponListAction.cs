/*
 * Formation task for the weapon list. Execute enables the party camera area, calls MakeWeapons,
 * and turns on the weapon camera, the party receiver, the sort button and the scrollbar. Stop
 * turns the sort button and scrollbar off, then a coroutine waits 0.05 s before turning the
 * receiver off and calling FormationScene.LoadFinish.
 */
using UnityEngine;
using System.Collections;
using NodeCanvas;
using Nordatro;

namespace FormationEngine
{
	[NodeCanvas.Category("Formation")]
	public class FormationWeaponListAction : ActionTask
	{
		protected override void OnExecute ()
		{
			SingletonMonoBehaviour<PartyMaker>.Instance.CameraAreaEnable(true);
			SingletonMonoBehaviour<WeaponMaker>.Instance.MakeWeapons();
			SingletonMonoBehaviour<WeaponMaker>.Instance.CameraActive(true);
			SingletonMonoBehaviour<PartyMaker>.Instance.ReceiverActive(true);
			SingletonMonoBehaviour<WeaponMaker>.Instance.SortButtonEnable(true);
			SingletonMonoBehaviour<WeaponMaker>.Instance.ScrollbarEnable(true);
			SingletonMonoBehaviour<WeaponMaker>.Instance.ResetScrollbar();
		}

		protected override void OnUpdate ()
		{
		}

		protected override void OnStop ()
		{
			SingletonMonoBehaviour<WeaponMaker>.Instance.SortButtonEnable(false);
			SingletonMonoBehaviour<WeaponMaker>.Instance.ScrollbarEnable(false);
			StartCoroutine(EndAction());
		}
		/// <summary>
		/// Shares its name with the task-ending EndAction, but here it is only the delayed
		/// coroutine started from OnStop.
		/// </summary>
		IEnumerator EndAction()
		{
			yield return new WaitForSeconds(0.05f);
			SingletonMonoBehaviour<PartyMaker>.Instance.ReceiverActive(false);
			SingletonMonoBehaviour<FormationScene>.Instance.LoadFinish();
		}
	}
}
