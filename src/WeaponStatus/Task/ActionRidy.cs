/*
 * Shows and closes the Ridy panel as a state-machine action chosen by type. OnExecute picks a
 * coroutine and OnUpdate advances it once per update. Each coroutine calls EndAction itself at its
 * last step.
 */
using UnityEngine;
using System.Collections;

namespace WeaponStatus.Task
{
	public class ActionRidy : CustomAcrionTask
	{
		public enum Type
		{
			Setup,
			Show,
			Close,
		}
		public Type type;

		System.Collections.IEnumerator enumerator;

		protected override string info
		{
			get { return "Ridy" + type; }
		}

		protected override void OnExecute()
		{
			if (type == Type.Setup) {
				enumerator = SetupAction ();
			}
			if (type == Type.Close) {
				enumerator = CloseAction ();
			}
		}

		protected override void OnUpdate()
		{
			if (enumerator != null && !enumerator.MoveNext ()) {
				enumerator = null;
			}
		}

		IEnumerator SetupAction()
		{
			StatusManager.UI.Ridy.SetActive (true);

			// The face id and description come from the weapon selected in StatusData.
			Model.Weapon weapon = StatusManager.Data.CurrentWeapon;
			IEnumerator load = StatusManager.Asset.LoadRidy (weapon.ridy_face_id);
			while (load.MoveNext ()) {
				yield return null;
			}

			StatusManager.UI.Ridy.Setup(StatusManager.Asset.Ridy (), weapon.description);
			StatusManager.UI.Ridy.ShowAnimator (true);

			EndAction ();
		}

		IEnumerator CloseAction()
		{
			StatusManager.UI.Ridy.ShowAnimator (false);

            Animator animator = StatusManager.UI.Ridy.Animator;
			while (true) {
				yield return null;
				AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo (0);
				// The panel is turned off only after the Hide state has passed its end.
				if (info.IsName ("Hide") && 1f < info.normalizedTime) {
					break;
				}
			}

			StatusManager.UI.Ridy.SetActive (false);
			// The texture is released after the panel is turned off, so it is no longer drawn.
			StatusManager.Asset.UnloadRidy ();

			EndAction ();
		}
	}
}
