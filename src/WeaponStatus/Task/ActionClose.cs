/*
 * Plays the screen's closing animation as a state-machine action. OnExecute creates the
 * CloseAction coroutine, and OnUpdate advances it once per update and ends the action after it
 * finishes. The UI's Hide state must play fully before the background is told to hide.
 */
using UnityEngine;
using System.Collections;

namespace WeaponStatus.Task
{
	public class ActionClose : CustomAcrionTask 
	{
		System.Collections.IEnumerator enumerator;

		protected override string info
		{
			get { return "Close"; }
		}

		protected override void OnExecute()
		{
			enumerator = CloseAction ();
		}

		protected override void OnUpdate()
		{
			if (enumerator != null && !enumerator.MoveNext ()) {
				enumerator = null;
			}

			if (enumerator == null) {
				EndAction ();
			}
		}

		IEnumerator CloseAction()
		{
			StatusManager.UI.SetShow (false);

			Animator animator = StatusManager.UI.UIAnimator;
			while (true) {
				// Yielding first gives the animator a frame to switch state before it is checked.
				yield return null;
				AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo (0);
				if (info.IsName ("Hide") && 1f <= info.normalizedTime) {
					break;
				}
			}

			StatusManager.UI.BG.SetHide ();
			animator = StatusManager.UI.BG.Animator;
			while (true) {
				yield return null;
				AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo (0);
				if (info.IsName ("Start") && 1f <= info.normalizedTime) {
					break;
				}
			}
		}
	}
}
