/*
 * A shop task for the portal screen with two modes chosen by type. In Load mode, OnUpdate steps
 * the Load iterator once per call. Load shows the loading display, resets shop data, waits for the
 * server shop list, loads signboards and the background, then builds the portal grid and resets
 * the camera. When the iterator finishes, LoadFinish is called. Show mode sets up the UI, camera,
 * background, sound and header in one call and hides the loading display. In either mode the task
 * ends only once nothing is loading and ShopManager.Scene.IsEnable is true.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Nordatro;
using Nordatro.Sound;
using Model;
using Global.UI;

namespace ShopEngine.Task
{
    public class ActionPortal : ShopActionTask
    {
        public Type type;

        private IEnumerator enumerator;


        /// ShopActionTask override ///////////////////////////////////////////

        protected override string info
        {
            get { return "Portal [" + type + "]"; }
        }

        /// <summary>
        /// type holds a single value, so at most one branch runs. Any other value leaves the task
        /// waiting only on IsEnable.
        /// </summary>
        protected override void OnExecute()
        {
            if (type == Type.Load) 
                enumerator = Load();

            if (type == Type.Show)
                Show();
        }

        protected override void OnUpdate()
        {
            // Each call advances Load by one step. When MoveNext returns false the load is done,
            // LoadFinish runs, and the iterator is dropped so it is never stepped again.
            if (enumerator != null && !enumerator.MoveNext())
            {
                ShopManager.Scene.LoadFinish();
                enumerator = null;
            }
                
            // In Show mode no iterator is ever set, so ending depends only on IsEnable.
            if (enumerator == null && ShopManager.Scene.IsEnable)
                EndAction();
        }


        /// ActionPortal private method ///////////////////////////////////////

        private IEnumerator Load()
        {
            // Loading表示開始
            SceneFront.TryShowLoading(true, true);

            // 通信状態をクリア
            ShopManager.Data.ResetShop();

            // サーバからショップリスト取得
            ShopList list = null;
            ApiCall.GetShops((ShopList res) => {
                list = res;
            });
            // Waits one frame per check until the callback assigns the list. If the callback never
            // runs, the loop never ends.
            while (list == null)
                yield return null;

            // データセット
            ShopManager.Data.SetShopList(list);

            // 看板開放
            string[] names = list.shops.Select(shop => shop.texture_name).ToArray();
            IEnumerator loadSignboard = ShopManager.Asset.LoadSignboard(names);
            // Inner loaders are stepped by hand, one step per frame. Their yielded values are
            // ignored.
            while (loadSignboard.MoveNext())
                yield return null;

            // 背景開放
            string bgName = "shop_001";
            // The name must match the one Show passes to GetBackground, or Show will not find the
            // loaded material.
            IEnumerator loadBG = ShopManager.Asset.LoadBackground(bgName);
            while (loadBG.MoveNext())
                yield return null;

            // 看板の表示をセットアップ
            ShopManager.Scroll.PortalGrid.MakeList();

            // カメラ位置をリセット
            ShopManager.Scroll.ResetCamera();
        }

        private void Show()
        {
            // ポータル接続済みに変更
            ShopManager.State.OpenedPortal = true;

            // Loading表示終了
            SceneFront.TryShowLoading(false, true);

            // ポータル一覧を表示
            ShopManager.UI.SetActive(true);
            ShopManager.UI.SetPathName("商店街入り口");

            // カメラ設定
            ShopManager.Scroll.EnbaleCamera(true);

            // 看板一覧を表示
            ShopManager.Scroll.PortalGrid.SetActive(true);
            ShopManager.Scroll.ItemGrid.SetActive(false);

            // 背景セット
            string bgName = "shop_001";
            UnityEngine.Material bg = ShopManager.Asset.GetBackground(bgName);
            ShopManager.Drag.EnableBG(true);
            ShopManager.Drag.SetBG(bg);
            ShopManager.Drag.EnableDrag(true);

            MenuVoice.Play("menu_shop_portal");
            SoundController.PlayBGM(BGM.ShopPortal);

            // 残広告データ削除
            ShopManager.Asset.UnloadAdvertise();

            // ヘッダー変更
            SingletonMonoBehaviour<Global.UI.Manager>.TryAction((Global.UI.Manager manager) =>
            {
                manager.HeaderButton.ActiveLabel(HeaderLabel.Shop);
            });
        }


        /// Type enum /////////////////////////////////////////////////////////

        public enum Type
        {
            Load,
            Show,
        }
    }
}
