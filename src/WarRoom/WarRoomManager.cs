/*
 * A scene-wide singleton that bundles the war-room state machine, scene flags, data store, asset
 * holder and both UI canvases behind static accessors, so other code reaches them as
 * WarRoomManager.Data, State and so on. PageData holds the page's entry parameters in a static
 * field that does not depend on any instance.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;
using Nordatro.UI;

namespace WarRoom
{
    public class PageData
    {
        public RoleType role;                   // 状態
        public int areaId;                      // エリアID
        public int questId;                     // クエストID
        public List<int> searchAreaIds;         // 表示する検索条件
        public string searchAreaName;           // エリア名
        public bool keepBgm;

        /// <summary>
        /// Returns every field to its empty value, so the next page entry starts from
        /// RoleType.None.
        /// </summary>
        public void Reset()
        {
            role = RoleType.None;
            areaId = 0;
            questId = 0;
            searchAreaIds = null;
            searchAreaName = null;
            keepBgm = false;
        }
    }

    public class WarRoomManager : Nordatro.SingletonMonoBehaviour<WarRoomManager>
    {
        [SerializeField] private WarRoomFSM state;
        [SerializeField] private WarRoomScene scene;
        [SerializeField] private WarRoom.UI.UICanvas uiCanvas;
        [SerializeField] private WarRoom.UI.FrontCanvas frontCanvas;

        private WarRoomData data = new WarRoomData();
        /// <summary>
        /// These accessors go through Instance, so the singleton must exist before they are used.
        /// </summary>
        public static WarRoomData Data { get { return Instance.data; } }
        private WarRoomAsset asset = new WarRoomAsset();
        public static WarRoomAsset Asset { get { return Instance.asset; } }

        public static PageData Page = new PageData();

        public static WarRoomFSM State { get { return Instance.state; } }
        public static WarRoomScene Scene { get { return Instance.scene; } }
        public static WarRoom.UI.UICanvas UI { get { return Instance.uiCanvas; } }
        public static WarRoom.UI.FrontCanvas Front { get { return Instance.frontCanvas; } }
    }
}
