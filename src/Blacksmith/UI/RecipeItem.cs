/*
 * A single recipe ingredient row that shows the item's icon and its owned versus required count,
 * tinted red when too few are owned.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;

namespace Blacksmith.UI {
	//! レシピ詳細
	public class RecipeItem : MonoBehaviour {
		[SerializeField] Image icon     = null;
		[SerializeField] Text  quantity = null;

		//! 表示
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		//! 初期化する
		public void Setup(EvolutionRecipe_ItemQuantity item) {
			var data = BlacksmithManager.Data;

			//! アイコンを差し替える
			icon.sprite = AssetLoad.ItemIcon.GetIcon(item.item_id);
			icon.SetNativeSize();

			//! 持ち数と必要数を表示する
			int own = data.ItemQuantity(item.item_id);
			// Owning 3 of 5 shows "3/5" in red; owning 5 or more stays white.
			quantity.text = own + "/" + item.quantity;
			//! 足りなければ赤
			quantity.color = (own >= item.quantity) ? Color.white : Color.red;
		}
	}
}
