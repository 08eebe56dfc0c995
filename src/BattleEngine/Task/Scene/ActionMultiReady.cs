/*
 * Holds a multiplayer battle until the room can start. MultiReady reports the player ready, then
 * polls the room status every RetrySec.Multi seconds until it reads BattleStart or NoOwner.
 * OnUpdate steps it and ends the action when it finishes. In debug mode no coroutine is made, so
 * the action ends on its first update. OnStop hides the loading UI and enables friend API calls.
 */
namespace BattleEngine.Task.Scene
{
    using System.Collections;
    using UnityEngine;
    using Nordatro;
    using Model;

    public class ActionMultiReady : BattleActionTask
    {
        private IEnumerator multiReady;

        protected override string info { get { return "MultiReady"; } }

        protected override void OnExecute()
        {
            if ( !BattleManager.IsDebug )  multiReady = MultiReady();
        }

        protected override void OnUpdate()
        {
            if ( multiReady != null && !multiReady.MoveNext() ) multiReady = null;

            if ( multiReady == null ) EndAction();
        }

        protected override void OnStop()
        {
            SceneFront.TryShowLoading(false, true);
            BattleManager.FriendState.IsApiEnable = true;

            // ちょっと乱暴だけど、ここでロード周りのUI切っとく
            var view = SingletonMonoBehaviour<SceneFront>.Instance;

            if ( view != null ) view.TipsLoading.SetActive(false);
        }

        private IEnumerator MultiReady()
        {
            int roomId = (int)BattleManager.Data.Basic.RoomId;

            bool isApi = true;
            Room_Status roomStatus = null;

            ApiCall.ReadyForBattle(roomId, call =>
            {
                roomStatus = call;
                isApi = false;
            });

            while ( isApi ) yield return null;

            float retryTime = 0;
            float retrySec = BattleManager.Data.Basic.RetrySec.Multi;

            // Only these two statuses end the wait; any other value waits and polls again.
            // realtimeSinceStartup keeps each wait in real seconds regardless of Time.timeScale.
            while ( roomStatus.status != "BattleStart" && roomStatus.status != "NoOwner" )
            {
                // For example, with RetrySec.Multi = 2 the next status request goes out two real
                // seconds after the previous reply arrived.
                retryTime = Time.realtimeSinceStartup + retrySec;

                while ( Time.realtimeSinceStartup < retryTime ) yield return null;

                isApi = true;

                ApiCall.GetRoomStatus(roomId, call =>
                {
                    roomStatus = call;
                    isApi = false;
                });

                while ( isApi ) yield return null;
            }
        }
    }
}
