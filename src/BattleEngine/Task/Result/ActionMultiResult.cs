/*
 * Fetches the multiplayer battle result by room id while the loading screen is shown, and stores
 * it with SetResponseData. For a win it first polls the room status until it reads "ResultFix";
 * other types skip the polling. It then clears the friend-state API flag and requests the result.
 */
using System.Collections;
using Nordatro;
using UnityEngine;

namespace BattleEngine.Task.Result
{
	public class ActionMultiResult : ResultActionTask
	{
		public ActionApi.ResultType type;

		private IEnumerator multiResult = null;

		protected override string info { get { return "MultiResult [" + type.ToString() + "]"; } }

		protected override void OnExecute()
		{
			SceneFront.TryShowLoading( true, true );

			multiResult = MultiResult();
		}

		protected override void OnUpdate()
		{
			if( multiResult != null && multiResult.MoveNext() == false ){ multiResult = null; }

			if( multiResult == null ){ EndAction(); }
		}

		protected override void OnStop()
		{
			SceneFront.TryShowLoading( false, true );
		}

		private IEnumerator MultiResult()
		{
			var isApi  = true;
			var roomId = BattleManager.Data.Basic.RoomId.Decrypt();
			
			if( type == ActionApi.ResultType.Win )
			{
				var retrySec = BattleManager.Data.Basic.RetrySec.Multi;
				var waitTime = 0.0f;
				var roomStatus = new Model.Room_Status();
				
				// waitTime starts at 0, so the first status call goes out at once. Each later call
				// waits retrySec after the previous reply: with 3, a reply at 10.0 s holds the
				// next request until 13.0 s.
				while( "ResultFix" != roomStatus.status )
				{
					while( Time.realtimeSinceStartup < waitTime ){ yield return null; }

					isApi = true;
					ApiCall.GetRoomStatus( roomId, (call)=>{ roomStatus = call; isApi = false; });
					while( isApi ){ yield return null; }
				
					waitTime = Time.realtimeSinceStartup + retrySec;
				}
			}

			BattleManager.FriendState.IsApiEnable = false;
			isApi = true;
			Model.BattleResult result = null;
			ApiCall.GetMultiBattleResult( roomId, (call)=>{ result = call; isApi = false; } );
			while( isApi ){ yield return null; }

			SetResponseData( type, result );
		}
	}
}
