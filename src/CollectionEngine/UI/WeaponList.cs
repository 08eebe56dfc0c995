/*
 * Builds and filters the weapon list in the collection scroll view. MakeListParts creates one
 * ListParts per master weapon, keyed by base_id, or refreshes the part that already exists, and
 * then SetGridSort re-sorts the grid by sort_order. SetSortFilter shows or hides parts by element
 * and re-sorts them. ClearParts destroys every child of the grid and empties the dictionary, so
 * the next build starts fresh.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CollectionEngine.UI
{
    public class WeaponList : MonoBehaviour
    {
        //! 武器に表示用パーツのPrefab
        [SerializeField]
        private Prefab partsPrefab;
        [SerializeField]
        private UIDraggableCamera draggable;
        //! リストのグリッド
        [SerializeField]
        private UIGrid grid;
        //! 武器リストのプレハブ
        private Dictionary<int, ListParts> weaponParts = new Dictionary<int, ListParts>();
        //--------------------------

        /// <summary>
        /// 武器リストの表示とドラッグの設定
        /// </summary>
        public void SetEnable(bool value)
        {
            grid.gameObject.SetActive(value);
        }

        /// <summary>
        /// リストのパーツを作成
        /// カメラがアクティブになるたびにこちらへ回ってくる。
        /// ボタンなどの状態を更新したいため。
        /// </summary>
        public void MakeListParts()
        {
            var root = grid.transform;
            foreach (var pair in Nordatro.MasterData.Weapons)
            {
                ListParts parts;
                // Weapons that share a base_id share one part, and a later one with the same
                // base_id only replaces the weapon shown through SetWeapon.
                if (weaponParts.TryGetValue(pair.Value.base_id, out parts))
                {
                    // 作成済みの場合は、情報を更新
                    parts.SetWeapon(pair.Value);
                }
                else
                {
                    // パーツの作成
                    var user_weapon = CollectionScene.Manager.GetUserWeapon(pair.Value);
                    // The user's weapon is looked up only when a part is created, so an existing
                    // part keeps the user weapon it was set up with.
                    var go = partsPrefab.CloneAsChildren(root, CloneMode.FollowParent);
                    go.transform.localScale = Vector3.one;
                    parts = go.GetComponent<ListParts>();
                    weaponParts[pair.Value.base_id] = parts;
                    parts.SetWeapon(pair.Value);
                    parts.Setup(user_weapon, draggable);
                }
            }
            SetGridSort();
        }

        private void SetGridSort()
        {
            // Resets the draggable camera's position each time the list is rebuilt or filtered.
            draggable.transform.localPosition = Vector3.zero;

            grid.sorting = UIGrid.Sorting.Custom;
            grid.onCustomSort = GridSort;
            grid.enabled = true;
        }

        public void ClearParts()
        {
            foreach (Transform child in grid.transform)
            {
                Destroy(child.gameObject);
            }

            weaponParts.Clear();
        }

        //! グリッドのソート用関数
        private static int GridSort(Transform a,Transform b)
        {
            var ca = a.GetComponent<ListParts>();
            var cb = b.GetComponent<ListParts>();
            // Sorts ascending by sort_order: a part with order 3 goes before one with 7, because 3
            // - 7 is negative. Every child of the grid must carry a ListParts.
            return ca.Weapon.sort_order - cb.Weapon.sort_order;
        }

        public void SetSortFilter( SortType type )
        {
            // None and Close change nothing, not even the sort.
            if (SortType.None == type
                || SortType.Close == type)
            {// SortButton以外からまわってこない事を想定
                return;
            }

            else if ( SortType.Number == type)
            {
                // Number shows every part again and restores the sort_order layout.
                foreach( var pair in weaponParts)
                {
                    pair.Value.gameObject.SetActive(true);
                }
                SetGridSort();
                return;
            }

            // Stays 0 for any type not listed below, and then nothing further runs.
            int element_id = 0;// すべて
            switch( type )
            {
            case SortType.Fire:
                element_id = 1;
                break;
            case SortType.Water:
                element_id = 2;
                break;
            case SortType.Wind:
                element_id = 3;
                break;
            case SortType.Bright:
                element_id = 4;
                break;
            case SortType.Dark:
                element_id = 5;
                break;
            }

            // For example, Water gives 2: parts whose weapon element_id is 2 stay active and all
            // others are hidden.
            if( 0 < element_id )
            {
                GameObject obj;
                foreach( var pair in weaponParts)
                {
                    obj = pair.Value.gameObject;
                    obj.SetActive(pair.Value.Weapon.element_id == element_id);
                }
                SetGridSort();
            }
        }
    }
}
