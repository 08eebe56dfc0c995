/*
 * Standby FSM action. On entry it hides every canvas and dialog of the item scene and clears data,
 * assets and FSM selections. It ends once the scene starts loading (IsLoad is set by LoadStart),
 * and it re-enables both canvases on stop.
 */
using UnityEngine;

namespace Item.Task {
	public class ActionStandby : ItemActionTask {
		protected override string info {
			get {
				return "Standby";
			}
		}

		protected override void OnExecute() {
			base.OnExecute();
			// 次のシーンに移り変わるときにシーンを先に非表示するため
			// スタンバイに入ったときにすべてのシーン内オブジェクトを非表示にする
			ItemManager.UI.SetActive(false);
			ItemManager.UI.Menu.SetActive(false);
			ItemManager.UI.ItemList.SetActive(false);
			ItemManager.UI.WeaponList.SetActive(false);
			
			ItemManager.Front.SetActive(false);
			ItemManager.Front.ItemSort.SetActive(false);
			ItemManager.Front.WeaponSort.SetActive(false);
			ItemManager.Front.ItemConsume.SetActive(false);
			ItemManager.Front.ItemGenerate.SetActive(false);
			ItemManager.Front.ItemConfirm.SetActive(false);
			
			// Clearing here means each visit to the scene begins with empty data and selections.
			ItemManager.Data.Clear();
			ItemManager.Asset.Clear();
			ItemManager.State.Clear();
		}

		protected override void OnUpdate() {
			if (ItemManager.Scene.IsLoad) {
				// 終了条件：LoadFinish
				EndAction();
			}
		}
		
		protected override void OnStop() {
			ItemManager.UI.SetActive(true);
			ItemManager.Front.SetActive(true);
		}
	}
}
