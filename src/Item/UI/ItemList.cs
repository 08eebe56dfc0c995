/*
 * Drives the item screen. It builds either the list scroll or the grid scroll from the sorted user
 * items, keeps the grid, make and sort buttons in step with GameData.ItemGridView and
 * ItemManager.Data.ItemSort, and sets the menu header text. Setup rebuilds the active scroll from
 * scratch, while Refresh keeps the scroll and resets it only when its row count changed.
 * ChangeGrid and ChangeMake each flip one setting and call Setup again, and OpenSort activates
 * ItemManager.Front.ItemSort.
 */
using UnityEngine;
using UnityEngine.UI;

using Nordatro;
using Nordatro.Sort;

namespace Item.UI {
    /// <summary>
	/// アイテム一覧.
	/// </summary>
	public class ItemList : MonoBehaviour {

        [SerializeField]
        private GameObject listView;
        [SerializeField]
        private GameObject gridView;
        [SerializeField]
        private ReuseScroll listScroll;
        [SerializeField]
        private ReuseScroll gridScroll;

		[SerializeField]
		private Image gridButton;
		[SerializeField]
		private Image makeButton;
		[SerializeField]
        private Image sortButton;
		[SerializeField]
		private Sprite[] gridSprite;
		[SerializeField]
		private Sprite[] makeSprite;

		/// <summary>
		/// Sets the active.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		/// <summary>
		/// Setup this instance.
		/// </summary>
		public void Setup() {

			//ソート条件設定
			var ids = ItemManager.Data.UpdatesSortUserItems();

            // Kept as a float so the grid row count below divides without truncation.
            float length = ids.Length;
            
			//グリッド表示切り替え
			if (GameData.ItemGridView) {
				
				// Sprite index 1 marks grid mode and index 0 marks list mode, so gridSprite needs
				// at least two entries. makeSprite follows the same rule for generate mode.
				gridButton.sprite = gridSprite[1];

				gridButton.SetNativeSize();

                listView.SetActive(false);
                gridView.SetActive(true);

                //ページ分け設定
                var parts = gridScroll.ItemBase.GetComponent<ItemGridParts>();

                gridScroll.InitPanel();
                // Each grid row holds IconCount items, so 10 items with 4 icons per row need
                // ceil(2.5) = 3 rows.
                gridScroll.Setup(Mathf.CeilToInt(length / parts.IconCount), 0);

            } else {

				gridButton.sprite = gridSprite[0];

				gridButton.SetNativeSize();

                listView.SetActive(true);
                gridView.SetActive(false);
                
                //リスト作成
                listScroll.InitPanel();
                listScroll.Setup(ids.Length, 0);
            }

            var sort = ItemManager.Data.ItemSort;

			// The sort button is hidden while generate mode is on.
			sortButton.gameObject.SetActive(!sort.generate);

			makeButton.sprite = sort.generate ? makeSprite[1] : makeSprite[0];

			makeButton.SetNativeSize();

            SetPathName(sort);
        }

		/// <summary>
		/// 再描画.
		/// </summary>
		public void Refresh() {

			var ids = ItemManager.Data.UpdatesSortUserItems();

			SetPathName(ItemManager.Data.ItemSort);

            //リスト
            if (listView.activeSelf) {
				
				// A changed item count needs Reset with the new length. An equal count only
				// redraws the existing rows in place.
				if (listScroll.ListCount != ids.Length) {

					listScroll.Reset(ids.Length);

				} else {

					listScroll.Refresh();
				}
			}

            //グリッド
            if (gridView.activeSelf) {

                var parts = gridScroll.ItemBase.GetComponent<ItemGridParts>();

                // The same row count as in Setup, recomputed from the new item count.
                var listCount = Mathf.CeilToInt(
                    (float)ids.Length / (float)(parts.IconCount)
                );

                if (gridScroll.ListCount != listCount) {

                    gridScroll.Reset(listCount);

                } else {

                    gridScroll.Refresh();
                }
            }
        }

        private void SetPathName(Nordatro.Sort.ItemSort sort) {

            // Generate mode sets the generate title whatever the filter is. Otherwise the filter
            // picks the title, and any unlisted filter value falls back to the item list title.
            if (sort.generate) {

                ItemManager.UI.Menu.SetPassName("アイテム生成");

            } else {

                switch (sort.filter) {
                    case Nordatro.Sort.ItemSort.Filter.Stone: {
                        ItemManager.UI.Menu.SetPassName("改造素材");
                        break;
                    }
                    case Nordatro.Sort.ItemSort.Filter.Key: {
                        ItemManager.UI.Menu.SetPassName("鍵");
                        break;
                    }
                    case Nordatro.Sort.ItemSort.Filter.Slate: {
                        ItemManager.UI.Menu.SetPassName("設計図");
                        break;
                    }
                    case Nordatro.Sort.ItemSort.Filter.Etc: {
                        ItemManager.UI.Menu.SetPassName("その他");
                        break;
                    }
                    default: {
                        ItemManager.UI.Menu.SetPassName("アイテム一覧");
                        break;
                    }
                }
            }
        }

		/// <summary>
		/// グリッド表示切替時.
		/// </summary>
		public void ChangeGrid() {

			GameData.ItemGridView = !GameData.ItemGridView;

			Setup();
		}

		/// <summary>
		/// 生成切替時.
		/// </summary>
		public void ChangeMake() {

			var sort = ItemManager.Data.ItemSort;

			// Flips generate on the object that ItemManager.Data.ItemSort returns, so the Setup
			// call that follows rebuilds with the new mode.
			sort.generate = !sort.generate;

			Setup();
		}

		/// <summary>
		/// 並び替え時.
		/// </summary>
		public void OpenSort() {

			ItemManager.Front.ItemSort.SetActive(true);
		}
	}
}
