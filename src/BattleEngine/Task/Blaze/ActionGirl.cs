/*
 * Brings the battle girl on or off stage for a blaze. OnStage first sets her texture from the
 * weapon's break state, then steps BlazeIn, while OffStage steps BlazeOut. The inner enumerators
 * are advanced once per frame and their yielded values are dropped, and the task ends when they
 * finish.
 */
using UnityEngine;
using System.Collections;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Blaze
{
	public class ActionGirl : BlazeActionTask
	{
		public enum Type
		{
			OnStage,
			OffStage
		}

		public Type type;


		override protected string info {
			get {
				return "BlazeGirl" + type.ToString ();
			}
		}


		protected override void OnExecute ()
		{
			switch (type) {
			case Type.OnStage:
				StartCoroutine (OnStageExecute ());
				break;

			case Type.OffStage:
				StartCoroutine (OffStageExecute ());
				break;
			}
		}


		IEnumerator OnStageExecute ()
		{
			Player player = BattleManager.Data.Players.MainPlayer;

			// The texture is changed before BlazeIn starts, so she enters with the art that
			// matches the weapon's current break state.
			player.UIBattleGirl.ChangeTexture (player.Data.Weapon.Data.IsBreak);

			IEnumerator enumerator = player.UIBattleGirl.BlazeIn ();
			while (enumerator.MoveNext ()) {
				yield return null;
			}

			EndAction ();
		}

		IEnumerator OffStageExecute ()
		{
			Player player = BattleManager.Data.Players.MainPlayer;

			IEnumerator enumerator = player.UIBattleGirl.BlazeOut ();
			while (enumerator.MoveNext ()) {
				yield return null;
			}

			EndAction ();
		}

	}
}
