/*
 * Keeps a matching room screen current by polling the server while the task is active. OnUpdate
 * runs at most one enumerator at a time. A stamp the user picked, seen as a new nonzero StampId in
 * shared state, is shown locally and sent; otherwise a countdown starts Reload when it reaches
 * zero. Reload refreshes the room view, starts the battle on LoadStart, or opens a blocking
 * message for any other status, after which locked halts polling until the user leaves. OnStop
 * restores the header and the path position unless battle loading began.
 */
using System.Collections;
using UnityEngine;
using Nordatro;
using Menu;
using Model;
using StringEngine;
using WarRoom;
using WarRoom.UI;

namespace WarRoom.Task
{
    /// <summary>
    /// マッチング
    /// </summary>
    public class ActionMatch : WarRoomActionTask
    {
        bool loadStart;
        bool locked;

        float interval;
        int stampId;
        IEnumerator enumerator;

        protected override string info
        {
            get { return "Match"; }
        }

        protected override void OnExecute()
        {
            base.OnExecute();
            SceneFront.TryShowLoading(false, true);

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction((manager) =>
            {
                manager.SetHideGlobal(
                    Global.UI.HideKey.WarRoomMatch,
                    Global.UI.HideType.Wide);
            });

            WarRoomManager.UI.Menu.SetPathPosition(PathPosition.Top, true);

            stampId = 0;
            // With interval at 0, the first OnUpdate reloads the room at once.
            interval = 0.0f;
            loadStart = false;
            locked = false;
        }

        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }

                // Returning while an enumerator runs keeps a reload and a stamp send from
                // overlapping, and it also pauses the countdown.
                return;
            }

            if (locked)
            {
                return;
            }

            if (0 < WarRoomManager.State.StampId && stampId != WarRoomManager.State.StampId)
            {
                stampId = WarRoomManager.State.StampId;
                // Clearing the shared StampId consumes the request, while stampId keeps the value
                // for UpdateStamp; picking the same stamp as the previous one is skipped by the
                // inequality check.
                WarRoomManager.State.StampId = 0;

                enumerator = UpdateStamp();

                return;
            }

            interval -= Time.deltaTime;

            if (interval <= 0.0f)
            {
                enumerator = Reload();
            }
        }

        protected override void OnStop()
        {
            if (!loadStart)
            {
                SingletonMonoBehaviour<Global.UI.Manager>.TryAction((manager) => manager.ResetHideKey(Global.UI.HideKey.WarRoomMatch));
                WarRoomManager.UI.Menu.SetPathPosition(PathPosition.Bottom, true);
            }

            WarRoomManager.Front.StampList.Close();
            enumerator = null;
        }

        protected override void OnBack()
        {
            LeaveRoom();
        }

        IEnumerator Reload()
        {
            Room room = null;

            var roomId = WarRoomManager.State.RoomId;
            ApiCall.GetRoom(roomId, (Room call) => { room = call; });

            while (room == null) { yield return null; }

            WarRoomManager.State.RoomId = room.id;

            // The server sets the next poll delay; a value of 3, for example, restarts the
            // countdown at 3 seconds after this reply.
            interval = room.room_reload_interval;

            // When the owner is no longer among the members, the status is overwritten so that the
            // NoOwner branch handles the room.
            var isOwner = room.members.AnyData(member => member.id == room.owner_user.id);
            if (!isOwner)
            {
                room.status = "NoOwner";
            }   

            if ("Matching" == room.status)
            {
                WarRoomManager.UI.Room.Refresh(room);
            }
            else if ("LoadStart" == room.status)
            {
                // loadStart tells OnStop to leave the header hidden and the path at the top, since
                // the battle task takes over from here.
                loadStart = true;
                WarRoomManager.UI.Room.Refresh(room);

                WarRoomManager.State.SendEvent(EventKey.Battle);
                SceneFront.TryShowLoading(true, true);
            }
            else if ("Full" == room.status)
            {
                string message = "人数オーバーです";

                if (!string.IsNullOrEmpty(room.error_message))
                {
                    message = room.error_message;
                }
                
                OpenAccident(message);
            }
            else if ("NoOwner" == room.status)
            {
                string message = "ホストが抜けたためルームから退出します";

                if (!string.IsNullOrEmpty(room.error_message))
                {
                    message = room.error_message;
                }

                OpenAccident(message);
            }
            else
            {
                // Any other status shows the server's error message exactly as given.
                OpenAccident(room.error_message);
            }
        }

        void OpenAccident(string message)
        {
            // Locking stops further reloads and stamps while the message waits for the user to
            // leave.
            locked = true;

            SceneFront.TryShowLoading(false, true);
            WarRoomManager.Front.Accident.Show(message, LeaveRoom);
        }

        void LeaveRoom()
        {
            WarRoomManager.State.RoomClose();
        }

        IEnumerator UpdateStamp()
        {
            var roomId = WarRoomManager.State.RoomId;
            var userId = UserManager.UserId;
            var stamp = WarRoomManager.Data.GetStamp(stampId);

            // Without a room id or a known stamp, nothing is shown or sent, and the enumerator
            // ends at once.
            if (0 < roomId && stamp != null)
            {
                WarRoomManager.UI.Room.SetStamp(userId, stamp.texture_id);

                EmptyResponse result = null;
                ApiCall.UpdateRoomStamp(roomId, stamp.id, (EmptyResponse res) => { result = res; });

                while (result == null) { yield return null; }
            }
        }
    }
}
