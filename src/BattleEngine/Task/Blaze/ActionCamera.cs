/*
 * Moves the battle view for a blaze. Attention calls FadeAttention and Back calls FadeBack, each
 * with fixed arguments. Each coroutine waits on a flag that the mover's callback clears, so the
 * task ends only after the callback has fired.
 */
using UnityEngine;
using System.Collections;
using BattleEngine.UI;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Blaze
{
	public class ActionCamera : BlazeActionTask
	{
		public enum Type
		{
			Attention,
			Back
		}

		public Type type;


		override protected string info {
			get {
				// For example, this gives "BlazeCameraBack".
				return "BlazeCamera" + type.ToString ();
			}
		}


		protected override void OnExecute ()
		{
			switch (type) {
			case Type.Attention:
				StartCoroutine (AttentionExecute ());
				break;

			case Type.Back:
				StartCoroutine (BackExecute ());
				break;
			}
		}


		IEnumerator AttentionExecute ()
		{
			bool isMove = true;

			BattleMover mover = BattleManager.UI.Root.Battle.Mover;
			mover.FadeAttention (0.8f, -200.0f, 1.5f, () => {
				isMove = false;
			});

			while (isMove) {
				yield return null;
			}

			EndAction ();
		}

		IEnumerator BackExecute ()
		{
			bool isMove = true;

			BattleMover mover = BattleManager.UI.Root.Battle.Mover;
			mover.FadeBack (0.2f, () => {
				isMove = false;
			});

			while (isMove) {
				yield return null;
			}

			EndAction ();
		}

	}
}
