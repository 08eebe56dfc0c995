/*
 * Builds the item list and drives the weapon list it leads to. MakeItems fills a grid from
 * Menu.UserManager, which callbackUserItems fills from the API. UseItemButton then sets
 * selectedItemId, and itemTypes decides whether the weapon view masks, confirms and finishes as a
 * LimitBreak or an ArtsLevelUp use. PopupConfirm, ItemUse and FinishPopup pass the chosen weapon,
 * kept in userWeaponId, to UIConfirm. FirstSortAction and Sort order the weapons from the saved or
 * chosen sort kind.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Nordatro;

namespace ItemListEngine
{
	public class ItemListMaker : Menu.Maker<ItemListMaker>
	{
		[SerializeField]
		GameObject itemPrefab = null;
		[SerializeField]
		GameObject itemsParent = null;
		[SerializeField]
		UIScrollView scrollView = null;
		[SerializeField]
		GameObject cameraScrollReceiver = null;
		[SerializeField]
		GameObject confirmReceiver = null;
		[SerializeField]
		GameObject confirmBackButton = null;
		[SerializeField]
		UIConfirm uiConfirm = null;
		[SerializeField]
		GameObject headerObject = null;
		[SerializeField]
		GameObject backButtonObject = null;
		[SerializeField]
		UILabel sortTitleLabel = null;
		[SerializeField]
		GameObject sortRoot = null;
		[SerializeField]
		GameObject popupWindow = null;
		[SerializeField]
		GameObject weaponListRoot = null;
		/// <summary>
		/// Id of the item chosen through UseItemButton; every itemTypes lookup in this class goes
		/// through it.
		/// </summary>
		public int selectedItemId = 0;	//このシーンで使われるローカル変数

		/// <summary>
		/// Maps ClientItem.itemType strings to types. If the selected item's itemType is not one of
		/// these three keys, each lookup throws KeyNotFoundException.
		/// </summary>
		Dictionary<string, ClientItem.Type> itemTypes = new Dictionary<string, ClientItem.Type>()
		{
			{"Item::Evolve", ClientItem.Type.Evolve},
			{"Item::LimitBreak", ClientItem.Type.LimitBreak},
			{"Item::ArtsLevelUp", ClientItem.Type.ArtsLevelUp},
		};

		public void WeaponListRootEnable(bool value)
		{
			weaponListRoot.SetActive(value);
		}

		public void SortRootEnable(bool value)
		{
			sortRoot.SetActive(value);
		}

		public override void BeforeMakeAction()
		{
		}

		public override void EndAction()
		{
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.WeaponList);
		}
		
		public override void MiddleAction()
		{
			ScrollCameraActive(true);
			SortButtonEnable(true);
			// For an ArtsLevelUp item, weapons are masked when IsSkillLimitBreak is false; for any
			// other item, when IsLimitBreak is false.
			MaskEnable(weaponList, true, itemTypes[ItemData.GetItem(selectedItemId).itemType] == ClientItem.Type.ArtsLevelUp);
		}

		public ClientItem.Type selectedItemType
		{
			get { return itemTypes[ItemData.GetItem(selectedItemId).itemType]; }
		}

		public void SetSortLabel()
		{
			sortTitleLabel.text = ItemData.GetItem(selectedItemId).itemName;
		}

		public void SetSortLabelDefault()
		{
			sortTitleLabel.text = "アイテム";
		}

		public void HeaderCameraEnable(bool value)
		{
			backButtonObject.SetActive(value);
			headerObject.SetActive(value);
		}

		public void AllReceiverDisable()
		{
			CameraScrollReceiverEnable(false);
			ReceiverEnable(false);
			ConfirmReceiverActive(false);
		}

		public void MakeItems()
		{
			// アイテム一覧をリストで作成
			Dictionary<int, int> itemList = Menu.UserManager.GetItemList();

			// The grid is built only if at least one item has a positive count, yet a row is made
			// for every entry. For example, counts {3, 0} give two rows, the second with no use
			// button, while counts {0, 0} give none.
			if (itemList.Where((v, i) => v.Value > 0).ToDictionary(m => m.Key, m => m.Value).Count > 0)
			{
				//リストの要素分ループ
				foreach (KeyValuePair<int, int> pair in itemList)
				{
					GameObject createObject = (GameObject)GameObject.Instantiate(itemPrefab);
					createObject.transform.parent = itemsParent.transform;
					createObject.transform.localPosition = Vector3.zero;
					createObject.transform.localScale = Vector3.one;
					// ScrollViewの指定
					createObject.GetComponent<UIDragScrollView>().scrollView = scrollView;
					
					SetLabel(createObject.transform, pair.Key, pair.Value);
				}
				
				// The callback is attached before Reposition is called, so
				// Menu.FlagManager.IsMakeItemEnd is raised when that repositioning completes.
				UIGrid.OnReposition onReposition = () =>
				{
					Menu.FlagManager.IsMakeItemEnd = true;
				};
				// 位置のリセットと再配置
				scrollView.ResetPosition();
				itemsParent.GetComponent<UIGrid>().onReposition = onReposition;
				itemsParent.GetComponent<UIGrid>().Reposition();
			}
			else
			{
				// With no positive counts, a message is shown whose close runs MenuFadeIn, and the
				// main SceneManager, if present, is sent Home.
				SceneFront.TryShowConfirm("アイテムが不足しています", () => MenuFadeIn());
				var manager = SingletonMonoBehaviour<SceneManager>.DoesInstanceExist();
				if (manager) { manager.SendEvent(SceneSendKey.Home); }

			}
		}

		public override void GridReposition()
		{
			objectsParent.GetComponent<UIGrid>().Reposition();
		}

		void MenuFadeIn()
		{
			// Clears startFlag, fades the game menu in only when a Global.UI.Manager exists, and
			// ends the loading display.
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.startFlag = false;
			var manager = SingletonMonoBehaviour<Global.UI.Manager>.DoesInstanceExist();
			if (manager) { manager.GameMenu.FadeIn(); }
			SceneManager.SetLoading(false);
		}

		public void CameraScrollReceiverEnable(bool value)
		{
			cameraScrollReceiver.SetActive(value);
		}

		public void DestroyItems()
		{
			foreach (Transform child in itemsParent.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
		}

		void SetLabel(Transform t, int itemId, int quantity)
		{
			ClientItem item = ItemData.GetItem(itemId);
			t.FindChild("Name").GetComponent<UILabel>().text = item.itemName;
			t.FindChild("Description").GetComponent<UILabel>().text = item.description;
			// The sprite name is built from the id: item 12 uses "item_12".
			t.FindChild("ItemSprite").GetComponent<UISprite>().spriteName = "item_" + itemId.ToString();
			t.FindChild("Count").GetComponent<UILabel>().text = quantity.ToString();
			// The use button shows only for an item with isUse and a count above zero. Its itemId
			// is set only when isUse holds.
			if (item.isUse)
			{
				var useButton = t.FindChild("UseButton").gameObject;
				useButton.SetActive(true);
				useButton.GetComponent<UseItemButton>().itemId = itemId;
			}
			else
			{
				t.FindChild("UseButton").gameObject.SetActive(false);
			}
			if (quantity <= 0)
			{
				t.FindChild("UseButton").gameObject.SetActive(false);
			}
		}

		public void ConfirmReceiverActive(bool value)
		{
			confirmReceiver.SetActive(value);
		}

		public void SetupUserItems()
		{
			ApiCall.GetUserItems((results) => callbackUserItems(results));
		}

		void callbackUserItems(Model.UserItemList results)
		{
			// Each entry is stored twice, once as a count and once as the whole record.
			// IsSetupUserItems is raised after all entries are stored.
			foreach (var user_items in results.user_items)
			{
				Menu.UserManager.SetItem(user_items.item_id, user_items.quantity);
				Menu.UserManager.SetItem(user_items.item_id, user_items);
			}
			Menu.FlagManager.IsSetupUserItems = true;
		}

		public void MaskEnable(Dictionary<int, ClientWeapon> weapons, bool value, bool isSkill)
		{
			foreach (var weaponData in weapons.Values)
			{
				// Weapons without an entry in contentsList are skipped.
				if (contentsList.ContainsKey(weaponData.userWeapon.id))
				{
					if (isSkill)
					{
						contentsList[weaponData.userWeapon.id]
						.GetComponent<Menu.WeaponContents>()
						.MaskEnable(!weaponData.IsSkillLimitBreak);
					}
					else
					{
						contentsList[weaponData.userWeapon.id]
						.GetComponent<Menu.WeaponContents>()
						.MaskEnable(!weaponData.IsLimitBreak);
					}
				}
			}
		}

		public void PopupConfirm(bool value)
		{
			// Only LimitBreak and ArtsLevelUp items open a popup, showing the weapon at
			// userWeaponId. Count gets limit_break_count or weapon_arts_level, so the popup also
			// shows that value plus one.
			if (itemTypes[ItemData.GetItem(selectedItemId).itemType] == ClientItem.Type.LimitBreak)
			{
				uiConfirm.Setup();
				confirmReceiver.SetActive(value);
				uiConfirm.CameraEnable(value);
				uiConfirm.WeaponName = DeckManager.userWeapons[userWeaponId].userWeapon.weapon.name;
				uiConfirm.IsConfirm = true;
				uiConfirm.Count = DeckManager.userWeapons[userWeaponId].userWeapon.limit_break_count;
			}
			else if (itemTypes[ItemData.GetItem(selectedItemId).itemType] == ClientItem.Type.ArtsLevelUp)
			{
				uiConfirm.SkillSetup();
				confirmReceiver.SetActive(value);
				uiConfirm.CameraEnable(value);
				uiConfirm.WeaponName = DeckManager.userWeapons[userWeaponId].userWeapon.weapon.name;
				uiConfirm.IsSkillConfirm = true;
				uiConfirm.Count = DeckManager.userWeapons[userWeaponId].userWeapon.weapon_arts_level;
			}
		}

		public void PopupClose()
		{
			uiConfirm.CameraEnable(false);
			confirmReceiver.SetActive(false);
		}

		public void ItemUse()
		{
			uiConfirm.Execute(selectedItemId, userWeaponId);
		}

		public void PopupWindow()
		{
			float time = 0.2f;
			popupWindow.transform.localScale = Vector3.zero;
			// The window grows from scale zero to full size over 0.2 seconds.
			LeanTween.scale(popupWindow, Vector3.one, time);
		}

		public void FinishPopup()
		{
			// Replays the grow-in tween, then switches the popup to its finished layout for the
			// same item type that PopupConfirm used.
			SingletonMonoBehaviour<ItemListMaker>.Instance.PopupWindow();
			if (itemTypes[ItemData.GetItem(selectedItemId).itemType] == ClientItem.Type.LimitBreak)
			{
				uiConfirm.SetupFinish();
			}
			else if (itemTypes[ItemData.GetItem(selectedItemId).itemType] == ClientItem.Type.ArtsLevelUp)
			{
				uiConfirm.SkillSetupFinish();
			}
		}

		public override void FirstSortAction()
		{
			// Holds "kind,isAsk" as SortButton writes it. Part 0 is parsed to a SortKind and part
			// 1 with bool.Parse; a null or empty string leaves weaponList in its current order.
			var _order = Nordatro.GameData.ItemListOrder;
			if (!string.IsNullOrEmpty(_order))
			{
				var _sort = new Menu.WeaponSort(weaponList);
				var _kind = EnumCommon.Parse<Menu.WeaponSort.SortKind>(_order.Split(new char[] { ',' })[0]);
				var _isAsk = bool.Parse(_order.Split(new char[] { ',' })[1]);

				weaponList = _sort.SortDict(_kind, _isAsk);
			}
		}

		public void Sort(Menu.WeaponSort.SortKind kind, bool isAsk)
		{
			// Unlike FirstSortAction, which reorders the weaponList dictionary, this sorts the
			// built grid objects and then calls SetupCamera.
			new Menu.WeaponSort(objectsParent.GetComponent<UIGrid>(), parentList, filteredWeaponList)
				.Sort(kind, isAsk);
			SetupCamera();
		}
	}
}
