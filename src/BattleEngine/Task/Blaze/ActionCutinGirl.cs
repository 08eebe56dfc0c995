/*
 * Drives the blaze cut-in in two steps. Setup fills the BlazeDrive cut scene with the main
 * player's weapon portrait, blaze name and element, then ends at once. Effect only plays weapon
 * voice 14 and the cut-in, waiting each frame until it stops. Effect sets no data of its own, so
 * the cut-in shows whatever Setup last set.
 */
using UnityEngine;
using Nordatro;
using BattleEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Blaze
{
	public class ActionCutinGirl : BlazeActionTask
	{
		public enum Type
		{
			Setup,
			Effect
		}

		public Type type;


		override protected string info {
			get {
				return "CutinGirl" + type.ToString ();
			}
		}


		protected override void OnExecute ()
		{
			switch (type) {
			case Type.Setup:
				Setup ();
				break;

			case Type.Effect:
				StartCoroutine (CutinGirl ());
				break;
			}
		}


		void Setup ()
		{
			CutScene cutScene = BattleManager.UI.Root.CutScene;

			Player player = BattleManager.Data.Players.MainPlayer;
			int weaponId = (int)player.Data.Weapon.Data.WeaponId;
			Texture2D copy;
			// A broken weapon selects the damaged portrait, and an intact weapon selects the
			// standing one.
			if (player.Data.Weapon.Data.IsBreak) {
				copy = BattleManager.Asset.WeaponDamageLL (weaponId);
			} else {
				copy = BattleManager.Asset.WeaponStandLL (weaponId);
			}
			cutScene.BlazeDrive.SetTexture (copy);

			cutScene.BlazeDrive.SetName (player.Data.Blaze.Name);

			int elementId = (int)player.Data.Weapon.Data.ElementId;
			Nordatro.ElementType element = Nordatro.Element.GetType (elementId);
			cutScene.BlazeDrive.SetElement (element);

			EndAction ();
		}


		IEnumerator CutinGirl ()
		{
			CutScene cutScene = BattleManager.UI.Root.CutScene;

			// 武器ボイスを再生
			Player player = BattleManager.Data.Players.MainPlayer;
			int weaponId = (int)player.Data.Weapon.Data.WeaponId;
			int voiceId = 14;
			WeaponVoice.PlayOverlap (weaponId, voiceId, false);

			cutScene.BlazeDrive.Play ();
			// The task stays running until BlazeDrive reports that it is no longer playing.
			while (cutScene.BlazeDrive.IsPlaying) {
				yield return null;
			}

			EndAction ();
		}

	}
}
