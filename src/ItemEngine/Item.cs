/*
 * Holds three NodeCanvas action tasks for the item scene, all working on the ItemScene singleton.
 * The standby task resets the item UI and caches, then sends the Load event once the scene's
 * startFlag is set. The load task fetches the user's items, builds the icon list and calls
 * LoadFinish, then sends the Icon event while startFlag is set. The list task shows the header,
 * footer, buttons and a tutorial popup, and hides the icon list when it stops.
 */
using System.Collections;
using System.Collections.Generic;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Nordatro;
using ItemEngine;
using Item.UI;
using System.Linq;
using UnityEngine;
using Global.UI;
using Model;

namespace ItemEngine
{
	[Category("Item")]
	public class ItemListAction : ActionTask
	{
		protected override void OnExecute()
		{
			Nordatro.Setting.SetFPS(30);
			SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.gameObject.SetActive(true);
			SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.ButtonsEnable(true);
			SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.HeaderActive(true);
			SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SetHeaderText("アイテム一覧");
			SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.FooterActive(true);
			SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.ResetScroll();
			var front = SingletonMonoBehaviour<SceneFront>.Instance;
			if (front)
			{
				front.PopupTutorial.Show(Nordatro.PopupTutorial.Type.tutorial_popup_item);
			}
		}
		protected override void OnUpdate()
		{

		}
		protected override void OnStop()
		{
			// Stopping the list task hides the icon list and disables the general buttons that
			// OnExecute enabled.
			SingletonMonoBehaviour<ItemScene>.Instance.IconUi.gameObject.SetActive(false);
			SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.ButtonsEnable(false);
		}
	}

	[Category("Item")]
	public class ItemLoadAction : ActionTask
	{
		/// <summary>
		/// Iterator from ItemLoad, advanced once per OnUpdate; it is null after it finishes.
		/// </summary>
		IEnumerator loadData;

		IEnumerator ItemLoad()
		{
			SceneFront.TryShowLoading(true, true);
			// アイテム一覧を取得
			var isApi = true;
			// The callback fills the item cache and list and clears isApi. The loop below yields
			// each frame until then, with the loading display shown.
			ApiCall.GetUserItems((result) =>
			{
				// ユーザーが保持してるアイテムのキャッシュを保存
				ItemScene.Instance.IconUi.ItemListCache = result;

				// アイテム一覧の表示
				ItemScene.Instance.IconUi.ItemList = result.user_items.ToList();
				isApi = false;
				ItemScene.Instance.NotUsableErrorMessage = result.item_not_usable_error_message;
			});
			while (isApi) { yield return null; }
			// 表示開始
			ItemScene.Instance.IconUi.gameObject.SetActive(true);
			ItemScene.Instance.IconUi.MakeItems();

			SceneFront.TryShowLoading(false, true);
		}
		protected override void OnExecute()
		{
			loadData = ItemLoad();
		}
		protected override void OnUpdate()
		{
			if (loadData == null)
			{
				if (ItemScene.Instance.startFlag)
				{
					ItemScene.Instance.SendEvent(ItemScene.SceneSendKey.Icon);
				}
				return;
			}

			// LoadFinish runs exactly once, on the frame the iterator ends; later updates go
			// through the startFlag check above instead.
			if (!loadData.MoveNext())
			{
				loadData = null;
				ItemScene.Instance.LoadFinish();
			}
		}
		protected override void OnStop()
		{

		}
	}

	[Category("Item")]
	public class ItemStandbyAction : ActionTask
	{
		protected override void OnExecute()
		{
			// Clears the user and icon caches and hides every item panel, so the next Load starts
			// from an empty list.
			Menu.UserManager.CacheClaer();
			SingletonMonoBehaviour<ItemScene>.Instance.IconUi.gameObject.SetActive(false);
			SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.gameObject.SetActive(false);
			SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.gameObject.SetActive(false);
			SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.ConfirmEnable(false);
			SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.GenerateConfirmEnable(false);
			SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.GenerateConfirm.DestroyRequireParts();
			SingletonMonoBehaviour<ItemScene>.Instance.IconUi.CacheClear();
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.ItemHeaderEnable(false);
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.ButtonsEnable(false);
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.ItemSort.gameObject.SetActive(false);
            SingletonMonoBehaviour<ItemScene>.Instance.Sort.gameObject.SetActive(false);
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsGenerate = false;
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SetHeaderText("アイテム一覧");
		}

		protected override void OnUpdate()
		{
			// This is checked every frame while the task runs, so Load is sent as soon as
			// startFlag turns true.
			if (SingletonMonoBehaviour<ItemScene>.Instance.startFlag)
			{
				SingletonMonoBehaviour<ItemScene>.Instance.SendEvent(ItemScene.SceneSendKey.Load);
			}
		}

		protected override void OnStop()
		{

		}
	}
}
