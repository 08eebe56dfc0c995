/*
 * Sends the battle outcome to the server and stores the reply, keeping the loading screen up for
 * the whole call. Debug battles settle locally and end true. Multiplayer rooms post by room id and
 * end false without storing the reply. PvP and normal battles post the request, pass the reply to
 * SetResponseData, and end true. OnUpdate never ends the task; FinishBattle does.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Debug = UnityEngine.Debug;

namespace BattleEngine.Task.Result
{
	public class ActionApi : ResultActionTask
	{
		public enum ResultType
		{
			Win,
			Lose,
			Retire,
			Resume,
		}

		public ResultType type;

		private IEnumerator finishBattle = null;

		protected override string info { get { return "Api [" + type + "]"; } }

		protected override void OnExecute()
		{
			Nordatro.SceneFront.TryShowLoading( true, true );

			finishBattle = FinishBattle();
		}

		protected override void OnUpdate()
		{
			if( finishBattle != null && finishBattle.MoveNext() == false ){ finishBattle = null; }
		}

		/// <summary>
		/// Runs whenever the task stops: clears kept battle data, deletes the recovery point and
		/// hides the loading screen that OnExecute showed.
		/// </summary>
		protected override void OnStop()
		{
			KeepData.Clear();
			RecoveryPoint.Delete();
			Nordatro.SceneFront.TryShowLoading( false, true );
		}

		private IEnumerator FinishBattle()
		{
			var req = CreateRequestData( type );
			Debug.Log( req.ToLog() );
			Model.BattleResult result = null;

			if( BattleManager.IsDebug )
			{
				BattleDebug.Result( type );
				EndAction( true );
			}
			else if( BattleManager.Data.Basic.IsMulti )
			{
				var roomId = BattleManager.Data.Basic.RoomId.Decrypt();
				ApiCall.FinishMultiBattle( roomId, req, ( call )=>result = call );
				while( result == null ) { yield return null; }

				EndAction( false );
			}
			else if( BattleManager.Data.Basic.IsPvP )
			{
				ApiCall.FinishPvpBattle( req, ( call )=>result = call );
				while( result == null ) { yield return null; }
				SetResponseData( type, result );

				EndAction( true );
			}
			else
			{
				var session = BattleManager.Data.Basic.SessionId.Decrypt();
				ApiCall.FinishBattle( session, req, ( call )=>result = call );
				while( result == null ) { yield return null; }
				SetResponseData( type, result );

				EndAction( true );
			}

		}
	}
}
