/*
 * Switches the detail panel into or out of its record view. Show and Hide each lock touch, toggle
 * the record view and wait for the panel to report IsRecord or IsShow, then unlock touch and end.
 * View starts no coroutine, so that stage keeps running without ending itself.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using UnityEngine;
using Manager = PlayerStatus.Manager;

namespace PlayerStatus.Task {
	public class ActionRecord : StatusActionTask {
		public enum Type {
			Show,
			View,
			Hide,
		}

		public Type type;

		protected override string info { get { return "Record" + type; } }

		private IEnumerator enumerator;

		protected override void OnExecute () {
			if (type == Type.Show) {
				enumerator = Show ();
			}
			if (type == Type.Hide) {
				enumerator = Hide ();
			}
		}

		protected override void OnUpdate () {
			if (enumerator != null) {
				if (!enumerator.MoveNext ()) {
					enumerator = null;
				}
			}
		}

		private IEnumerator Show () {
			Manager.Status.Detail.TouchEnable (false);
			Manager.Status.Detail.RecordEnable (true);
			while (!Manager.Status.Detail.IsRecord) {
				yield return null;
			}
			Manager.Status.Detail.TouchEnable (true);
			EndAction ();
		}

		private IEnumerator Hide () {
			Manager.Status.Detail.TouchEnable (false);
			Manager.Status.Detail.RecordEnable (false);
			while (!Manager.Status.Detail.IsShow) {
				yield return null;
			}
			Manager.Status.Detail.TouchEnable (true);
			EndAction ();
		}
	}
}
