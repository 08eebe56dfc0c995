/*
 * Weapon list for the item screen, which also holds the current selections; SelectedItem is the
 * item that other components act on, including the generate dialog. SetClientWeapon rebuilds
 * weaponList from user weapons. MakeWeapons sorts the list with WeaponSort and GameData.ItemOrder,
 * then sizes the reusable scroll to it. UpdateScroll refreshes only the active rows in place.
 */
using System.Collections;
using System.Collections.Generic;
using Menu;
using Model;
using UnityEngine;
using Nordatro;

namespace ItemEngine
{
    public class WeaponListUI : MonoBehaviour
    {
        [SerializeField] private UIGrid grid;
        [SerializeField] private ReuseScroll scroll;
        [SerializeField] private UIScrollBar bar;

        private UserItem _selectedItem;

        // ClientWeaponのクリック
        private ClientWeapon _selectedWeapon;
        private List<ClientWeapon> weaponList = new List<ClientWeapon>();

        public UserItem SelectedItem
        {
            get { return _selectedItem; }
            set { _selectedItem = value; }
        }

        public ClientWeapon SelectedWeapon
        {
            get { return _selectedWeapon; }
            set { _selectedWeapon = value; }
        }

        public List<ClientWeapon> WeaponList
        {
            get { return weaponList; }
            set { weaponList = value; }
        }

        /// <summary>
        /// 表示位置を左上に戻す
        /// </summary>
        public void ResetScroll()
        {
            scroll.GetComponent<UIScrollView>().ResetPosition();
        }

        public void UpdateScroll()
        {
            foreach (RectTransform v in scroll.ListItems)
            {
                var parts = v.GetComponent<WeaponParts>();

                // 表示されていないものは更新しなくていい
                if (!parts.isActiveAndEnabled) continue;
                // Each row is refilled using the index it stores in Number.
                parts.UpdateItem(parts.Number);
            }
        }

        /// <summary>
        /// 表示順を整形
        /// </summary>
        public void ListUpdate()
        {
            weaponList = SingletonMonoBehaviour<ItemScene>.Instance.Sort.SortedList(weaponList,
                GameData.ItemOrder);
        }

        /// <summary>
        /// Weapon画面と共有
        /// </summary>
        public void MakeWeapons()
        {
            // The panel is reset before sorting, and the count passed to Setup is taken after
            // ListUpdate has replaced weaponList.
            scroll.InitPanel();
            ListUpdate();
            scroll.Setup(weaponList.Count);

            foreach (RectTransform v in scroll.ListItems)
            {
                v.GetComponent<WeaponParts>().SetScroll(scroll.GetComponent<UIScrollView>());
            }
        }

        /// <summary>
        /// 一応scrollbarのPositionを初期化するためだけのIEnumerator
        /// </summary>
        public IEnumerator ResetBarPosition()
        {
            // これつけないとたまにバグる NGUI 型のバグ
            yield return new WaitForFixedUpdate();
            // Runs after a fixed-update wait, so it must be started as a coroutine; it then moves
            // the bar to 0 and resets the scroll view.
            bar.value = 0;
            scroll.ScrollView.ResetPosition();
        }

        public void DestroyItems()
        {
            foreach (Transform v in grid.transform)
            {
                Destroy(v.gameObject);
            }
        }

        public void SetClientWeapon(UserWeapon[] userWeapons)
        {
            // The list is cleared first, so an empty array leaves no weapons; one ClientWeapon is
            // created per UserWeapon, in array order.
            weaponList.Clear();
            foreach (var v in userWeapons)
            {
                weaponList.Add(new ClientWeapon(v));
            }
        }
    }
}
