/*
 * Builds one shop item under the grid for each diamond pack, then lays them all out once.
 */
using UnityEngine;
using Model;

namespace PurchaseEngine
{
	public class ShopItemMaker : MonoBehaviour 
	{
		[SerializeField] private Prefab shopItem; //作成するアイテム

		//スクロールを制御するスクリプト
		[SerializeField]
		private UIScrollView uiScroll;

		//位置調整をするスクリプト
		[SerializeField]
		private UIGrid uiGrid;

		public void Make(DiamondPack[] diamonds)
		{
			//ダイヤの購入データに沿ってショップアイテムを作成
			foreach(DiamondPack diamond in diamonds)
			{
				//子にコピー
				GameObject item = shopItem.CloneAsChildren(uiGrid.transform);

				//スケールを戻す
				item.transform.localScale = Vector3.one;

				// Names carry the pack id, so pack 3 becomes ShopItem3.
				item.name = "ShopItem" + diamond.id;

				//データをアイテムに設定する
				ShopItem shopitem = item.GetComponent<ShopItem>();
				shopitem.SetDiamond(diamond);

				//ドラッグ操作をスクロールビューに送る
				UIDragScrollView udsv = item.GetComponent<UIDragScrollView>();
				// Drags on any item are passed to the shared scroll view, so the list can be
				// scrolled from an item.
				udsv.scrollView = uiScroll;
			}

			//リポジションを行う
			uiGrid.Reposition();
		}
	}
}
