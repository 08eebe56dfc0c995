/*
 * Fills a reusing scroll with one BedItem per dock and drives those items every frame. Setup and
 * Refresh rebuild the cached BedItem list whenever the scroll recreates its items. Update then
 * calls face, timer and curtain updates on each cached item, in that order.
 */
using Nordatro;
using UnityEngine;
using Note.UI;
using System.Collections.Generic;

namespace Hospital.UI
{   //ドッグのリスト
    public class BedList : MonoBehaviour
    {
        [SerializeField]
        ReuseScroll reuseScroll;
        //-----------------------------------------------------
        List<BedItem> items = new List<BedItem>();
        /// <summary>
        /// 表示中かどうか
        /// </summary>
        public bool IsActive { get { return gameObject.activeSelf; } }
        /// <summary>
        /// 表示の On/Off
        /// </summary>
        /// <param name="value"></param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
        /// <summary>
        /// ドック一覧をスクロールに設定
        /// </summary>
        public void Setup()
        {
            int size = HospitalManager.Data.Docks.Length;
            reuseScroll.InitPanel();
            reuseScroll.Setup(size);
            //-----------------------------------------------------
            items.Clear();
            foreach (var item in reuseScroll.ListItems)
            {
                items.Add(item.GetComponent<BedItem>());
            }
        }

        public void Refresh()
        {
            int newSize = HospitalManager.Data.Docks.Length;
            // A changed dock count needs a full reset and a fresh component list; with the same
            // count the existing items just redraw.
            if (reuseScroll.ListCount != newSize)
            {   //リストの個数が変わったら再設定する
                reuseScroll.Reset(newSize);
                //-----------------------------------------------------
                items.Clear();
                foreach (var item in reuseScroll.ListItems)
                {
                    items.Add(item.GetComponent<BedItem>());
                }
            }
            else
            {
                reuseScroll.Refresh();
            }
        }

        /// <summary>
        /// Polls every cached bed each frame: face loading first, then the repair countdown, then
        /// one step of the curtain sequence.
        /// </summary>
        void Update()
        {
            for (int i = 0, max = items.Count; i < max; i++)
            {
                items[i].UpdateFace(true);
                items[i].UpdateTimer();
                items[i].UpdateCurtain();
            }
        }

        public void OpenShopPortal()
        {
            SceneManager.TrySendEvent(Nordatro.SceneSendKey.Shop);
        }

        public void OpenDiamondShop()
        {
            SceneManager.Instance.SendEvent(Nordatro.SceneSendKey.DiamondShop);
        }
    }
}
