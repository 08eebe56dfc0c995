/*
 * Fills one row of grid icons for a row index. The row covers IconCount entries of
 * ItemManager.Data.ItemSortIds, and icons past the end of that array are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Item.UI {
    /// <summary>
    /// 道具グリッド.
    /// </summary>
    public class ItemGridParts : MonoBehaviour, Nordatro.IReuseItem {

        [SerializeField]
        private ItemGridIcon[] icons;

        public int IconCount {
            get {
                return icons.Length;
            }
        }

        /// <summary>
        /// ユーザーアイテム更新.
        /// </summary>
		/// <param name="count">データ割り当て番号</param>
        public void UpdateItem(int count) {
            
            // With 4 icons and count 2, first is 8 and last is 11. With 10 ids, last is cut to 9,
            // so icons 0 and 1 show and icons 2 and 3 hide.
            var first = count * icons.Length;
            var last = ((count + 1) * icons.Length) - 1;

            var ids = ItemManager.Data.ItemSortIds;

            last = Mathf.Min(last, ids.Length - 1);

            for (int i = 0; i < icons.Length; i++) {

                if (first + i <= last) {

                    var id = ids[first + i];

                    icons[i].SetActive(true);

                    icons[i].Setup(
                        ItemManager.Data.FindUserItem(id)
                    );

                } else {
                    icons[i].SetActive(false);
                }
            }
        }
	}
}
