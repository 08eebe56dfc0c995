/*
 * Runs one area step of the war room, chosen by the type field. Load, Unlock and Open are
 * coroutines; OnExecute advances one of them once, and OnUpdate keeps advancing it each frame
 * until it finishes, then ends the action. Setup and Show run at once and end on the first update.
 * Load fetches the areas, stores them, loads their banners and keeps AreaId only if it is still
 * valid. Unlock and Open both read UnlockId from WarRoomManager.State; the unlock dialog's
 * callback either sends the Unlock event or clears that ID.
 */
using Nordatro;
using Model;
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace WarRoom.Task
{
    public class ActionArea : WarRoomActionTask 
    {
		public enum Type
		{
			Load, Show, Unlock, Open, Setup
		}
		public Type type;
		private IEnumerator enumerator;
		private static Action<Global.UI.Manager> lis;

		protected override string info { get { return "Area" + type; } }

		protected override void OnExecute () 
		{
			base.OnExecute ();

			if(type == Type.Load)
			{
				enumerator = LoadArea (); 
			}
			if(type == Type.Setup)
			{
				AreaSetup();
			}
			if(type == Type.Show)
			{
				ShowArea();
			}
			if(type == Type.Unlock)
			{
				enumerator = AreaUnlock (); 
			}
			if(type == Type.Open)
			{
				enumerator = AreaOpen (); 
			}
			if (enumerator != null) 
			{
				// The first MoveNext runs the coroutine up to its first yield during OnExecute, so
				// the loading screen and API request start without waiting a frame.
				enumerator.MoveNext ();
			}
		}

		protected override void OnUpdate ()
		{
			//	IEnumeratorの更新
			if (enumerator != null)
			{
				//	コルーチンが完了している
				if (!enumerator.MoveNext())
				{
					//	Nullに設定
					enumerator = null;
				}
			}
			//	アクションの終了
			if (enumerator == null)
			{
				// For Setup and Show the enumerator is never set, so the action ends on the first
				// update; coroutine types end on the update where MoveNext returns false.
				EndAction();
			}
		}

		protected override void OnBack()
		{
			//	エリアからマルチ募集へ帰る
			if(type == Type.Show)
			{
				// Back acts only for Show. A guest that became host drops host status instead of
				// leaving the war room.
				if(WarRoomManager.State.GuestToHost)
				{
					WarRoomManager.State.IsHost = false;
				}
				else
				{
					HomeEngine.HomeScene.PageType = HomeEngine.HomeScene.Type.MultiRecruit;
					Nordatro.SceneManager.TrySendEvent (SceneSendKey.Home);
				}
			}
		}

		#region Action

		private IEnumerator LoadArea()
		{
			SceneFront.TryShowLoading (true, true);

			//	Getデータを取得
			UserAreaList list = null;
			// The wait below polls once per frame until the callback assigns a non-null list.
			ApiCall.GetMultiUserAreas(data => 
			                          {
				list = data;
			});
			while(list == null) yield return null;

			//	指定ID（エントリー済み一覧画面から指定）
		List<int> areaIds = WarRoomManager.State.SearchAreaIds;
			if(areaIds != null && 0 < areaIds.Count)
			{
				//	指定すると指定のAreaのみに絞り込む
				list.user_areas = list.user_areas.Where(ua => areaIds.Contains(ua.area_id)).ToArray();
			}

			//	WarRoomに保持
			WarRoomManager.Data.SetUserArea(list);

			//	テクスチャを読み込む
			foreach(UserArea uArea in list.user_areas)
			{
				int id = uArea.area.texture_id;
				// Banners load one after another, each inner enumerator being drained with one
				// yield per step.
				IEnumerator load = WarRoomManager.Asset.LoadAreaBanner(id);
				while(load.MoveNext()) yield return null;
			}

			// A stored AreaId survives only if it names an unlocked area in the possibly filtered
			// list. For example, AreaId 5 removed by SearchAreaIds is reset to 0.
			int areaId = WarRoomManager.State.AreaId;
			//	エリアIDを保持している
			if(0 < areaId)
			{
				//	エリアを検索する
				UserArea[] uAreas = WarRoomManager.Data.UserAreas;
				UserArea uArea = uAreas.FindData (ua => ua.area_id == areaId);
				//	エリアを見つくられない場合はIDを空にする
				if(uArea == null || uArea.locked)
				{
					WarRoomManager.State.AreaId = 0;
				}
			}
		}

		private void AreaSetup()
		{
			WarRoomManager.UI.Area.SetActive (true);
			WarRoomManager.UI.Area.Setup (); 
		}

		/// <summary>
		/// Hides the loading screen shown by Load and clears UnlockId and AreaId, so a later Unlock
		/// or Open needs UnlockId set again.
		/// </summary>
		private void ShowArea()
		{
			//	ローディングを非表示
			SceneFront.TryShowLoading (false, true);

			//	解放IDの初期化
		WarRoomManager.State.UnlockId = 0;

			//	エリアIdの初期化
		WarRoomManager.State.AreaId = 0;

			//	ワールドマップを非表示
		WarRoomManager.UI.WorldMap.SetActive(false);

			//	ロビー及びサブ項目を非表示
		WarRoomManager.UI.Lobby.SetActive(false);
			WarRoomManager.UI.Advent.SetActive(false);
			WarRoomManager.UI.Quest.SetActive(false);
			WarRoomManager.UI.Menu.Item.SetActive(false);

			//	背景を表示
		WarRoomManager.UI.EventBG.SetActive(true);

			//	メニューを表示
		WarRoomManager.UI.Menu.SetActive(true);

			//	エリアを表示
		WarRoomManager.UI.Area.SetActive(true);

			//	一覧更新
		WarRoomManager.UI.Area.RefreshList ();

			//	パス更新
		WarRoomManager.UI.Menu.ResetPathName ();

			//	ヘッダーのTips設定と戻るボタンの有効化
		SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => 
			{
				manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiEventSelect);
				manager.OneLineLog.SetReducedSize(true);
			});
		}

		private IEnumerator AreaUnlock()
		{
			SceneFront.TryShowLoading (true, true);

			//	IDを取得
		int areaId = WarRoomManager.State.UnlockId;
			//	配列からユーザーデータを検索
		UserArea[] uAreas = WarRoomManager.Data.UserAreas;
			// UnlockId must match an area in UserAreas, since uArea.area is read directly below.
			UserArea uArea = uAreas.FindData (ua => ua.area_id == areaId);

			//	バネルのテクスチャを読み込む
			IEnumerator load = WarRoomManager.Asset.LoadUnlockBanner (uArea.area.texture_id);
			while(load.MoveNext()) yield return null;
			Texture2D banner = WarRoomManager.Asset.UnlockBanner ();
			//	解放バナー表示
			WarRoomManager.Front.EventUnlock.SetActive (true);
			//	初期設定
		WarRoomManager.Front.EventUnlock.Setup(uArea.area, banner, UnlockClose);

			SceneFront.TryShowLoading (false, true);
		}

		/// <summary>
		/// エリア解放終了
		/// </summary>
		/// <param name="submit">開放するかどうか</param>	
		private void UnlockClose(bool submit)
		{
			//	解放する場合
		if(submit)
			{
				//	解放イベント送信
			WarRoomManager.State.SendEvent(EventKey.Unlock);
			}
			else
			{
				//	解放NG //	解放IDの初期化
		WarRoomManager.State.UnlockId = 0;
			}
		}

		/// <summary>
		/// After the server opens the area, the medal count comes from the result. LoadArea is then
		/// rerun in full, which shows loading again, refetches the list, reloads banners and
		/// rechecks AreaId before the list is reset.
		/// </summary>
		private IEnumerator AreaOpen()
		{
			SceneFront.TryShowLoading (true, true);

			//	解放IDを取得
		int areaId = WarRoomManager.State.UnlockId;
			//	エリアを開放
		OpenEventAreaResult result = null;
			ApiCall.OpenEventArea(areaId, res => result = res);
			while(result == null) yield return null;

			//	メダル数更新
		Menu.UserManager.medal = result.medal_amount;

			//	リストを更新する
		IEnumerator load = LoadArea ();
			while(load.MoveNext()) yield return null;

			//	リスト更新表示
		WarRoomManager.UI.Area.ResetList ();
		}

		#endregion
    }
}
