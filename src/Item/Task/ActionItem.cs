/*
 * FSM action for the item list. Load shows the loading overlay, fetches the user's items while the
 * item icon bundle loads, stores the items and marks the scene ready. List switches the UI from
 * the weapon list back to the item list. On stop, Load closes the overlay, shows the menu and the
 * list, and offers the item tutorial popup.
 */
using UnityEngine;
using System;
using System.Collections;
using Nordatro;

namespace Item.Task {
	public class ActionItem : ItemActionTask {
		public Type type;

		IEnumerator enumerator;

		protected override string info {
			get {
				return "Item" + type;
			}
		}

		protected override void OnExecute() {
			base.OnExecute();
			
			if (type == Type.Load) {
				SceneFront.TryShowLoading(true, true);
				enumerator = LoadItem();
			}
			
			if (type == Type.List) {
				ListItem();
			}
		}

		protected override void OnUpdate() {
			if (enumerator != null && !enumerator.MoveNext()) {
				enumerator = null;
			}
			// Besides waiting for the coroutine to finish, the action waits for the scene to be
			// enabled before it ends.
			if (enumerator == null && ItemManager.Scene.IsEnable) {
				EndAction();
			}
		}
		
		protected override void OnStop() {
			// LoadのStopで１箇所でまとめてローディングを閉じる
			if (type == Type.Load) {
				SceneFront.TryShowLoading(false, true);
				
				ItemManager.UI.Menu.SetActive(true);
				ItemManager.UI.ItemList.SetActive(true);
				ItemManager.UI.ItemList.Setup();

				SingletonMonoBehaviour<SceneFront>.TryAction(front => {
					front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_item);
				});
			}
		}
		
		protected override void OnBack() {
			// Going back from the list leaves the item scene by asking the scene manager to go
			// home.
			if (type == Type.List) {
				SingletonMonoBehaviour<SceneManager>.TryAction(manager => {
					manager.SendEvent(SceneSendKey.Home);
				});
			}
		}
		
		IEnumerator LoadItem() {
			Model.UserItemList list = null;
			ApiCall.GetUserItems(res => {
				list = res;
			});
			
			var itemIcon = new AssetLoad.ItemIcon();
			var iconLoad = itemIcon.LoadBundle();
			while (iconLoad.MoveNext()) {
				yield return null;
			}
			
			while (list == null) {
				yield return null;
			}
			ItemManager.Data.SetItemList(list);
			
			ItemManager.Scene.LoadFinish();
			// 非同期ロードのためローディング開始時は閉じない
		}
		
		void ListItem() {
			ItemManager.UI.WeaponList.SetActive(false);
			ItemManager.UI.ItemList.SetActive(true);
			ItemManager.UI.ItemList.Refresh();
		}

		public enum Type {
			Load,
			List,
		}
	}
}
