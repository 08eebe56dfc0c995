/*
 * Holds the item screen's list state and builds the visible list. itemListCache carries every user
 * item, while itemList is the filtered subset that ItemSort writes and that each row reads by
 * index when it updates. MakeItems first refreshes the general UI buttons, then shows either the
 * icon scroll or the list scroll according to isIcon, sized to itemList.Count.
 */
using System.Collections.Generic;
using AssetLoad;
using Model;
using UnityEngine;
using Nordatro;

namespace ItemEngine
{
    public class ItemIconUI : MonoBehaviour
    {
        [SerializeField] private UIGrid grid;
        [SerializeField] private ReuseScroll scroll;
		[SerializeField] private ReuseScroll listScroll;
        private bool isIcon;
        private bool isGenerate;
        private List<UserItem> itemList = new List<UserItem>();
        private UserItemList itemListCache;
        private UserWeaponList weaponListCache;
        private Dictionary<int, Texture2D> weaponIconList = new Dictionary<int, Texture2D>();

        public bool IsIcon
        {
            get { return isIcon; }
            set { isIcon = value; }
        }

        public bool IsGenerate
        {
            get { return isGenerate; }
            set { isGenerate = value; }
        }

        public List<UserItem> ItemList
        {
            get { return itemList; }
            set { itemList = value; }
        }

        public UserItemList ItemListCache
        {
            get { return itemListCache; }
            set { itemListCache = value; }
        }

        public UserWeaponList WeaponListCache
        {
            get { return weaponListCache; }
            set { weaponListCache = value; }
        }

        public Dictionary<int, Texture2D> WeaponIconList
        {
            get { return weaponIconList; }
        }

        public void MakeItems()
        {
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SetupButtons();
            _MakeItems();
        }

        private void _MakeItems()
        {
			// Only one of the two scrolls is active at a time. Each row receives its scroll view,
			// so dragging a row moves that scroll.
			if (isIcon) {
				listScroll.gameObject.SetActive (false);
                scroll.gameObject.SetActive(true);
                scroll.InitPanel();
                scroll.Setup(itemList.Count);
                foreach (RectTransform v in scroll.ListItems)
                {
                    v.GetComponent<ItemParts>().SetScroll(scroll.GetComponent<UIScrollView>());
                }
            }
			else {
				listScroll.gameObject.SetActive (true);
				scroll.gameObject.SetActive(false);
                listScroll.InitPanel();
                listScroll.Setup(itemList.Count);
                foreach (RectTransform v in listScroll.ListItems)
				{
                    v.GetComponent<ItemListParts>().SetScroll(listScroll.GetComponent<UIScrollView>());
                }
			}
        }

        /// <summary>
        /// Unloads each cached weapon icon texture and drops the weapon list cache; the
        /// dictionary's entries and the item caches are left as they are.
        /// </summary>
        public void CacheClear()
        {
            foreach (var v in weaponIconList.Values)
            {
				Unloader.Texture (v);
            }

            weaponListCache = null;
        }
    }
}
