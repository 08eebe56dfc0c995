/*
 * Sorts the weapon list through the scene's sorter and lays it out one item per weapon in a
 * reusable scroll, or shows a not-found object instead when there are none. For a filled,
 * non-leader slot the scroll gets one more item than there are weapons. IsRemove reports that
 * extra item by comparing the stored count with the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Model;
using Nordatro;

namespace PartyEngine
{
    public class WeaponListUI : MonoBehaviour
    {
        [SerializeField] private UIGrid grid;
        [SerializeField] private ReuseScroll scroll;
        [SerializeField] private UIScrollBar bar;
        [SerializeField] private GameObject notFoundObject;
        private ClientWeapon _selectedWeapon;
        private List<ClientWeapon> weaponList = new List<ClientWeapon>();
        /// <summary>
        /// Item count last given to the scroll, which can exceed weaponList.Count by one.
        /// </summary>
        private int weaponListCount = 0;

        public ClientWeapon SelectedWeapon { get => _selectedWeapon; set => _selectedWeapon = value; }
        public List<ClientWeapon> WeaponList { get => weaponList; set => weaponList = value; }
        /// <summary>
        /// Example: five weapons and a filled non-leader slot set the count to 6, so this is true;
        /// with no weapons the count stays 0 and it is false.
        /// </summary>
        public bool IsRemove { get => weaponListCount > weaponList.Count; }

        public void NotFoundActive(bool value) { notFoundObject.SetActive(value); }

        /// <summary>
        /// ウェポンをスクロールに配置する
        /// </summary>
        public void MakeWeapons()
        {
            scroll.InitPanel();
            // Sorting happens before counting, so the scroll shows the sorted list.
            ListUpdate();
            weaponListCount = weaponList.Count;
            Debug.Log("weapon count: "+weaponListCount);
            if (weaponListCount > 0)
            {
                NotFoundActive(false);
                scroll.gameObject.SetActive(true);
                if (!SingletonMonoBehaviour<PartyScene>.Instance.PartySelectPair.Position.IsLeader && !SingletonMonoBehaviour<PartyScene>.Instance.PartySelectPair.IsEmpty)
                {
                    weaponListCount++;
                }
                scroll.Setup(weaponListCount, 0);
                foreach (RectTransform _parts in scroll.ListItems)
                {
                    _parts.GetComponent<Menu.WeaponParts>().SetScroll(scroll.GetComponent<UIScrollView>());
                }
            }
            else
            {
                scroll.gameObject.SetActive(false);
                NotFoundActive(true);
            }
        }

        public IEnumerator ResetBarPosition()
        {
            // Waits for the next fixed step before resetting; it must be run with StartCoroutine.
            yield return new WaitForFixedUpdate();
            bar.value = 0;
            scroll.ScrollView.ResetPosition();
        }

        public void ListUpdate()
        {
            weaponList = SingletonMonoBehaviour<PartyScene>.Instance.WeaponSort.SortedList(weaponList, GameData.ItemOrder);
        }

        public void SetClientWeapon(Model.UserWeapon[] userWeapons)
        {
            // Appends to any existing entries without clearing them first.
            foreach (Model.UserWeapon _userWeapon in userWeapons)
            {
                weaponList.Add(new ClientWeapon(_userWeapon));
            }
        }
    }
}
