/*
 * Leaves the battle. It closes the curtain over half a second with the loading screen shown, waits
 * for the close callback, clears fighters and adversaries, deactivates the battle, unloads its
 * assets one step per update, and then starts loading the next scene. The action ends on the
 * update after the scene load is requested.
 */
using System.Collections;
using System.Collections.Generic;
using LegacyNodeCanvas;
using Nordatro;
using Menu;
using UI = BattleEngine.UI;
using UnityEngine;

namespace BattleEngine.Task.Scene
{
	public class ActionEnd : BattleActionTask
	{
		IEnumerator battleEnd;

		public ActionEnd () {}

		protected override string info {
			get {
				return "End";
			}
		}

		protected override void OnExecute ()
		{
			battleEnd = BattleEnd();
		}

		protected override void OnUpdate ()
		{
			if ( !object.ReferenceEquals( battleEnd, null ) ) {
				if ( !battleEnd.MoveNext() ) {
					battleEnd = null;
				}
			}

			if ( object.ReferenceEquals( battleEnd, null ) ) {
				EndAction();
			}
		}

		IEnumerator BattleEnd()
		{
			var isClose = true;
			UI.CanvasCurtain curtain = BattleManager.UI.Root.Curtain;
			curtain.Close( 0.5f, delegate() {
				isClose = false;
			});
			SceneFront.TryShowLoading( true, true );
			while ( isClose ) { yield return null; }

			BattleManager.Data.Players.ClearFighter();
			BattleManager.Data.Wave.ClearAdversarial();
			BattleManager.Instance.SetEndInActive();
			var unload = BattleManager.Asset.Unload();
			while ( unload.MoveNext() ) {
				yield return null;
			}

			string sceneName = "Root";
			// A tutorial run goes to the Tutorial scene instead of Root.
			if ( GameData.IsTutee ) {
				sceneName = "Tutorial";
			}

			// On a win, the epilogue scenario type is set even when no epilogue id exists; a set
			// id sends the game to Utage, overriding Tutorial.
			if ( BattleManager.Data.Result.IsWin ) {
				MenuManager.scenarioType = Menu.ScenarioType.Epilogue;
				if( !string.IsNullOrEmpty( MenuManager.epilogueId )  ) {
					sceneName = "Utage";
				}
			}

			Application.LoadLevelAsync( sceneName );
		}
	}
}
