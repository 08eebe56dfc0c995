/*
 * Counts down the strike troop's time limit each update and shows the remaining whole seconds on
 * the clock. It shows the timeup cutscene at five seconds, sets the alert at four or fewer, and at
 * zero freezes time and raises the TimeLimit event. For example, LimitTime 60 and BattleTime 57.8
 * give 60 minus 57, which is 3 seconds, so the alert is set.
 */
using UnityEngine;
using LegacyNodeCanvas;
using UI = BattleEngine.UI;

namespace BattleEngine.Task.Scene
{
	public class ActionCounter : BattleActionTask
	{
		UI.CutsceneTimeup cutsceneTimeup;

		public ActionCounter () {}

		protected override void OnExecute ()
		{
			cutsceneTimeup = BattleManager.UI.Root.CutScene.Timeup;
		}

		protected override void OnUpdate () {
			// Nothing runs before the battle clock starts, or after a timeout has already been
			// raised, so the event fires once.
			if ( state.IsTimeOut || state.StartTime == 0.0f ) {
				return;
			}

			EnemyTroop troop = BattleManager.Data.Wave.StrikeTroop;
			// Troops without a limit of at least one second are not timed.
			if ( object.ReferenceEquals ( troop, null ) || troop.Data.LimitTime < 1 ) {
				return;
			}
			
			int time = (int)Mathf.FloorToInt( BattleManager.SceneState.BattleTime );
			time = (int)troop.Data.LimitTime - time;

			BattleManager.UI.Root.ClockCounter.SetTime( time );

			if ( ( time <= 5 ) && !cutsceneTimeup.IsActive ) {
				cutsceneTimeup.SetActive( true );
				cutsceneTimeup.Reset();
			}
			if ( time <= 4 ) {
				// SetAlert is called again on every update while four or fewer seconds remain.
				cutsceneTimeup.SetAlert();
			}

			if ( time <= 0 ) {
				Time.timeScale = 0.0f;
				state.IsTimeOut = true;
				state.SetEvent( BattleSendKey.TimeLimit );
			}
		}
	}
}
