/*
 * Handles the zoom view, with type choosing the mode. Setup plays the zoom animation, then hides
 * the menu and parameters. Return restores them and waits for the show animation. Show turns on
 * the header collider and pinch dragging only while it runs, and OnStop undoes this.
 */
using LegacyNodeCanvas;
using UnityEngine;

using System.Collections;

namespace WeaponStatus.Task
{
	
	public class ActionZoom : CustomAcrionTask
	{
		public enum Type { Setup = 0, Show = 1, Return = 2 }
		public Type		type;

		/// <summary>
		/// For example, a Show instance reports "ZoomShow".
		/// </summary>
		protected override string info { get { return "Zoom" + type.ToString(); } }

		/// <summary>
		/// Only Setup and Return assign a coroutine. In Show it stays null, so that action never
		/// ends by itself.
		/// </summary>
		IEnumerator		enumerator;

		protected override void OnExecute ()
		{
			if (type == Type.Setup) {
				enumerator = SetupAction();
			}

			if (type == Type.Return) {
				enumerator = ReturnAction();
			}

			if (type == Type.Show) {
				StatusManager.UI.Header.ColorChanger(true);
				var scroll = StatusManager.UI.Picture.Scroll;
				scroll.CenterPictureParts.PinchDragEnable(true);
			}
		}

		protected override void OnUpdate ()
		{
			if (enumerator != null) {
				if (! enumerator.MoveNext()) {
					enumerator = null;
				}
			}
		}

		protected override void OnStop ()
		{
			if (type == Type.Show) {
				StatusManager.UI.Header.ColorChanger(false);
				var scroll = StatusManager.UI.Picture.Scroll;
				scroll.CenterPictureParts.PinchDragEnable(false);
			}
		}

		private IEnumerator SetupAction ()
		{
			StatusManager.UI.SetZoom(true);
			var animator = StatusManager.UI.UIAnimator;
			while (true) {
				yield return null;

				var info = animator.GetCurrentAnimatorStateInfo(0);
				// Waits until the "Zoom" state has played past its full length before hiding the
				// panels.
				if (info.IsName("Zoom") && 1f < info.normalizedTime) { break; }
			}

			StatusManager.UI.Menu.SetActive(false);
			StatusManager.UI.Parameter.SetActive(false);

			EndAction();
		}

		private IEnumerator ReturnAction ()
		{
			var scroll = StatusManager.UI.Picture.Scroll;
			// The centre picture goes back to its default scale and the background colour to 0
			// before the panels reappear.
			scroll.CenterPictureParts.Reset();

			StatusManager.UI.BG.ResetColor();

			StatusManager.UI.Menu.SetActive(true);
			StatusManager.UI.Parameter.SetActive(true);

			// SetZoom(false) is called after the panels are reactivated, so they take part in the
			// return to "Show".
			StatusManager.UI.SetZoom(false);
			var animator = StatusManager.UI.UIAnimator;
			while (true) {
				yield return null;

				var info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Show") && 1f < info.normalizedTime) { break; }
			}

			EndAction();
		}
	}
}
