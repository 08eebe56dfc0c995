/*
 * Fetches a room list from the server for one category and fills an NGUI grid with one
 * instantiated row per room plus a trailing create-room button. RoomListUI calls Init, then
 * SetupNormal or SetupHigher. GetRooms runs as the API callback: it writes IsClear back to
 * RoomListUI and then invokes the stored callback.
 */
using Nordatro;
using Nordatro.UI;
using Model;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MultiQuestEngine
{
    public class RoomScrollView : MonoBehaviour
    {
        [SerializeField]
        GameObject roomPrefab;
        [SerializeField]
        GameObject makeRoomPrefab;
        [SerializeField]
        UIScrollView scrollView;
        [SerializeField]
        UIGrid grid;
        [SerializeField]
        UIPanel panel;

        /// <summary>
        /// Holds only the latest callback. Each Setup call overwrites it, and GetRooms invokes
        /// whichever one is stored when a response arrives.
        /// </summary>
        System.Action callback;

        public UIScrollView ScrollView
        {
            get { return scrollView; }
        }

        public void Init()
        {
            // Panelの大きさをScrollViewに合わせる
            RectTransform rt = transform as RectTransform;
            rt.localScale = Vector3.one;
            rt.anchoredPosition = Vector2.zero;
            rt.sizeDelta = Vector3.zero;

            // NGUI clip regions are (center x, center y, width, height), so this clips to this
            // rect's own size, centered on the panel.
            Vector4 vec = Vector4.zero;
            vec.z = rt.rect.width;
            vec.w = rt.rect.height;

            panel.baseClipRegion = vec;
        }

        void GetRooms(RoomList roomList)
        {
            foreach (Model.Room data in roomList.rooms)
            {
                GameObject roomObject = Instantiate(roomPrefab) as GameObject;
                roomObject.transform.parent = grid.transform;
                roomObject.transform.localPosition = Vector3.zero;
                roomObject.transform.localScale = Vector3.one;

                MultiQuestEngine.Room character = roomObject.GetComponent<MultiQuestEngine.Room>();
                // The row setup coroutine runs on this component, so it stops if this object is
                // disabled or destroyed.
                StartCoroutine(character.Setup(data));
                roomObject.name = data.id.ToString();
            }
            // ルーム作成ボタン
            GameObject roomCreate = Instantiate(makeRoomPrefab) as GameObject;
            roomCreate.transform.SetParent(grid.transform);
            roomCreate.transform.localPosition = Vector3.zero;
            roomCreate.transform.localScale = Vector3.one;

            // Tells RoomListUI whether the limited area is open, which decides whether its event
            // button responds.
            SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.RoomListUI.IsClear = roomList.limited_area_opened;

            scrollView.ResetPosition();

            grid.enabled = true;

            callback();
        }

        public void SetupNormal(System.Action callback)
        {
            this.callback = callback;
            if (SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.RoomListUI.IsEvent == true)
            {
                ApiCall.GetLimitedAreaRooms(ApiCall.RoomCategory.Beginner, GetRooms);
            }
            else
            {
                ApiCall.GetRooms(ApiCall.RoomCategory.Beginner, GetRooms);
            }
        }

        public void SetupHigher(System.Action callback)
        {
            this.callback = callback;
            if (SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.RoomListUI.IsEvent == true)
            {
                ApiCall.GetLimitedAreaRooms(ApiCall.RoomCategory.Senior, GetRooms);
            }
            else
            {
                ApiCall.GetRooms(ApiCall.RoomCategory.Senior, GetRooms);
            }
        }
    }
}
