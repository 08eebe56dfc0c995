/*
 * Filters and orders the party scene's weapon list from UI buttons. Setup runs once: it snapshots
 * the current weapon list into tmpOrder keyed by weapon id, restores the sort button saved in
 * Nordatro.GameData.ItemOrder and sets the button visuals. Filter buttons report their toggles
 * through SelectFilterType, which keeps the active filter names in filterButtons. OnSubmitButton
 * narrows the snapshot by element and then by weapon type, orders the result by the selected sort
 * key, writes it back to WeaponUI.WeaponList and raises the WeaponList scene event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PartyEngine
{
    public class WeaponSort : MonoBehaviour
    {
        private GuildEngine.GuildSort sort;
        /// <summary>
        /// Snapshot of the weapon list taken on the first Setup, keyed by userWeapon.id. Every
        /// filter pass starts from this snapshot rather than from the list currently shown, so a
        /// narrow filter can later be widened again. Once it is non-null, Setup does nothing.
        /// </summary>
        private Dictionary<int, ClientWeapon> tmpOrder;
        [SerializeField] private Sprite sortBgOnSprite;
        [SerializeField] private Sprite sortBgOffSprite;
        [SerializeField] private Sprite filterBgOnSprite;
        [SerializeField] private Sprite filterBgOffSprite;
        [SerializeField] private FilterButton allButton;
        [SerializeField] private List<FilterButton> filterButtonList;
        [SerializeField] private List<SortButton> sortButtonList;
        [SerializeField] private SortButton defaultSortButton;

        /// <summary>
        /// Active filters by name. The names are compared with filter buttons' gameObject names and
        /// with the literal cases in AddElementFilter and AddWeaponTypeFilter; a name that matches
        /// no case, such as "All", adds no weapons.
        /// </summary>
        private Dictionary<string, FilterButton> filterButtons =
            new Dictionary<string, FilterButton>();

        /// <summary>
        /// Sort buttons keyed by gameObject name and filled in Setup. The same names are the keys
        /// SortedList switches on and the value saved to ItemOrder.
        /// </summary>
        private Dictionary<string, SortButton>
            sortButtons = new Dictionary<string, SortButton>();

        private IEnumerable<KeyValuePair<int, ClientWeapon>> tmpList;
        public Sprite SortBgOnSprite => sortBgOnSprite;
        public Sprite SortBgOffSprite => sortBgOffSprite;
        public Sprite FilterBgOnSprite => filterBgOnSprite;
        public Sprite FilterBgOffSprite => filterBgOffSprite;

        /// <summary>
        /// Scratch buffers for the two filter stages. OnSubmitButton fills them and clears them at
        /// its end, because entries left behind would be added again on the next submit.
        /// </summary>
        private List<KeyValuePair<int, ClientWeapon>> elementTmp =
            new List<KeyValuePair<int, ClientWeapon>>();

        private List<KeyValuePair<int, ClientWeapon>> weaponTypeTmp =
            new List<KeyValuePair<int, ClientWeapon>>();

        /// <summary>
        /// Button shown as selected; its gameObject name picks the ordering used by Sort.
        /// </summary>
        private SortButton selectedSortButton;

        /// <summary>
        /// The indexer replaces an existing entry instead of adding a second one, and removing an
        /// absent key does nothing, so repeated toggles never leave duplicate keys.
        /// </summary>
        public void SelectFilterType(string key, FilterButton button, bool selected)
        {
            if (selected)
            {
                filterButtons[key] = button;
            }
            else
            {
                filterButtons.Remove(key);
            }
        }

        public void Setup()
        {
            if (tmpOrder == null)
            {
                foreach (SortButton sortButton in sortButtonList)
                {
                    sortButtons[sortButton.gameObject.name] = sortButton;
                }

                // ToDictionary throws if two weapons share a userWeapon.id.
                tmpOrder = PartyScene.Instance.WeaponUI.WeaponList.ToDictionary(m => m.userWeapon.id, m => m);
                // A saved name must match one of the sort buttons' gameObject names, or the
                // dictionary indexer throws KeyNotFoundException.
                if (!string.IsNullOrEmpty(Nordatro.GameData.ItemOrder))
                {
                    selectedSortButton = sortButtons[Nordatro.GameData.ItemOrder];
                }
                else
                {
                    selectedSortButton = defaultSortButton;
                }

                selectedSortButton.Select(true);
                // When no filters are stored, or when "All" is among them, the All button is shown
                // as selected.
                if (filterButtons.ContainsKey("All") || filterButtons.Count == 0)
                {
                    AllFilterButtonClick(true);
                }
                else
                {
                    AllFilterButtonClick(false);
                }

                // Deselects each filter button whose gameObject name is not a stored key; buttons
                // whose names are stored keep their current state.
                SetupStoredFilterButtons(false);
                // selectedSortButton is passed in as the clicked button, so the name check in
                // SortButtonClick matches and this call leaves the selection unchanged.
                SortButtonClick(selectedSortButton, true);
            }
        }


        public void SortButtonClick(SortButton button, bool value)
        {
            // Buttons are compared by gameObject name, not by reference. For a different button,
            // the old one gets Select(!value) and the new one Select(value), so a true click moves
            // the highlight from old to new, and the choice is saved to ItemOrder. The shown list
            // is not re-sorted here; the new order applies on the next OnSubmitButton.
            var isSameObect = (button.gameObject.name == selectedSortButton.gameObject.name);
            if (!isSameObect)
            {
                selectedSortButton.Select(!value);
                selectedSortButton = button;
                selectedSortButton.Select(value);
                Nordatro.GameData.ItemOrder = button.gameObject.name;
            }
        }

        public void SortButtonsEnable(bool value)
        {
            foreach (SortButton button in sortButtonList)
            {
                button.Select(false);
            }
        }

        public void AllFilterButtonClick(bool value)
        {
            allButton.Select(value);
        }

        public void OtherFilterButtonClick(bool value)
        {
            foreach (FilterButton button in filterButtonList)
            {
                button.Select(value);
            }
        }

        private void SetupStoredFilterButtons(bool value)
        {
            foreach (var filterButton in filterButtonList)
            {
                if (!filterButtons.ContainsKey(filterButton.gameObject.name))
                {
                    filterButton.Select(value);
                }
            }
        }

        /// <summary>
        /// Appends to elementTmp every snapshot entry whose element_id matches the name; for
        /// example, "Water" selects element_id 2. Each weapon has one element_id, so calls with
        /// different names add disjoint sets. An unknown name adds nothing.
        /// </summary>
        private void AddElementFilter(string name)
        {
            switch (name)
            {
                case "Fire":
                    elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 1));
                    break;
                case "Water":
                    elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 2));
                    break;
                case "Wind":
                    elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 3));
                    break;
                case "Light":
                    elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 4));
                    break;
                case "Dark":
                    elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 5));
                    break;
            }
        }

        /// <summary>
        /// Reads elementTmp rather than the snapshot, so it narrows the element stage's result; for
        /// example, "Katana" keeps weapon_type_id 3. Each weapon has one weapon_type_id, so
        /// different names add disjoint sets.
        /// </summary>
        private void AddWeaponTypeFilter(string name)
        {
            switch (name)
            {
                case "Sword":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 1));
                    break;
                case "LongSword":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 2));
                    break;
                case "Katana":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 3));
                    break;
                case "Staff":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 4));
                    break;
                case "Bowgun":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 5));
                    break;
                case "Ballista":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 6));
                    break;
                case "Axe":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 7));
                    break;
                case "Spear":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 8));
                    break;
                case "Throw":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 9));
                    break;
                case "Fist":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 10));
                    break;
                case "Grimoire":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 11));
                    break;
                case "Scythe":
                    weaponTypeTmp.AddRange(elementTmp.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 12));
                    break;
            }
        }

        /// <summary>
        /// True when any element filter is active. This decides whether OnSubmitButton filters by
        /// element or passes the whole snapshot on to the type stage.
        /// </summary>
        private bool IsElement =>
            filterButtons.ContainsKey("Fire") || filterButtons.ContainsKey("Water")
                                              || filterButtons.ContainsKey("Wind") ||
                                              filterButtons.ContainsKey("Light")
                                              || filterButtons.ContainsKey("Dark");

        /// <summary>
        /// True when any weapon-type filter is active; otherwise the type stage copies the element
        /// stage's result unchanged.
        /// </summary>
        private bool IsWeaponType => filterButtons.ContainsKey("Sword") || filterButtons.ContainsKey("LongSword")
                                                                        || filterButtons.ContainsKey("Katana") ||
                                                                        filterButtons.ContainsKey("Staff")
                                                                        || filterButtons.ContainsKey("Bowgun") ||
                                                                        filterButtons.ContainsKey("Ballista")
                                                                        || filterButtons.ContainsKey("Axe") ||
                                                                        filterButtons.ContainsKey("Spear")
                                                                        || filterButtons.ContainsKey("Throw") ||
                                                                        filterButtons.ContainsKey("Fist")
                                                                        || filterButtons.ContainsKey("Grimoire") ||
                                                                        filterButtons.ContainsKey("Scythe");

        /// <summary>
        /// Names within one stage combine as OR, and the two stages combine as AND. Example: with
        /// Fire, Water and Sword active, elementTmp gets every weapon with element_id 1 or 2, and
        /// weaponTypeTmp keeps only those with weapon_type_id 1. With only Fire active, all element
        /// 1 weapons pass. With no element or type filter, every snapshot weapon passes.
        /// </summary>
        public void OnSubmitButton()
        {
            List<KeyValuePair<int, ClientWeapon>> tmpWeapons = new List<KeyValuePair<int, ClientWeapon>>();
            if (IsElement)
            {
                foreach (var key in filterButtons.Keys)
                {
                    AddElementFilter(key);
                }

                if (IsWeaponType)
                {
                    foreach (var key in filterButtons.Keys)
                    {
                        AddWeaponTypeFilter(key);
                    }
                }
                else
                {
                    weaponTypeTmp.AddRange(elementTmp);
                }
            }
            else
            {
                // With no element filter active, the whole snapshot feeds the type stage.
                elementTmp.AddRange(tmpOrder);
                if (IsWeaponType)
                {
                    foreach (var key in filterButtons.Keys)
                    {
                        AddWeaponTypeFilter(key);
                    }
                }
                else
                {
                    weaponTypeTmp.AddRange(elementTmp);
                }
            }

            if (weaponTypeTmp.Count > 0)
            {
                foreach (var weapon in weaponTypeTmp)
                {
                    tmpWeapons.Add(weapon);
                }

                // The stages only ever add disjoint sets, so each key appears once and
                // ToDictionary does not throw. The dictionary's values are then ordered by the
                // selected sort key.
                PartyScene.Instance.WeaponUI.WeaponList = Sort(tmpWeapons.ToDictionary(m => m.Key, m => m.Value).Values.ToList());
            }
            else
            {
                // An empty result still replaces the list, so the UI shows no weapons instead of
                // keeping the previous list.
                PartyScene.Instance.WeaponUI.WeaponList = new List<ClientWeapon>();
            }

            PartyScene.Instance.SendEvent(PartyScene.SceneSendKey.WeaponList); //更新
            // Clearing here leaves the buffers empty for the next submit, which appends to them.
            elementTmp.Clear();
            weaponTypeTmp.Clear();
        }

        private List<ClientWeapon> Sort(List<ClientWeapon> list)
        {
            // The selected button's gameObject name is used directly as the SortedList key.
            var key = selectedSortButton.gameObject.name;
            return SortedList(list, key);
        }

        public List<ClientWeapon> SortedList(List<ClientWeapon> list, string key)
        {
            // Stat keys sort highest first, while Element and WeaponType sort by ascending id.
            // LINQ ordering is stable, so ties keep their input order. Any key not listed,
            // including null, falls to the default ordering by hp, highest first.
            switch (key)
            {
                case "Lv":
                    return list.OrderByDescending(n => n.userWeapon.level).ToList();
                case "Element":
                    return list.OrderBy(n => n.userWeapon.weapon.element_id).ToList();
                case "WeaponType":
                    return list.OrderBy(n => n.userWeapon.weapon.weapon_type_id).ToList();
                case "Rarity":
                    return list.OrderByDescending(n => n.userWeapon.weapon.rarity).ToList();
                case "Hp":
                    return list.OrderByDescending(n => n.userWeapon.max_hp).ToList();
                case "Lp":
                    return list.OrderByDescending(n => n.userWeapon.max_lp).ToList();
                case "Attack":
                    return list.OrderByDescending(n => n.userWeapon.attack).ToList();
                case "Hit":
                    return list.OrderByDescending(n => n.HitCount).ToList();
                case "FullHit":
                    return list.OrderByDescending(n => n.FullHitAttack).ToList();
                case "Break":
                    return list.OrderByDescending(n => n.userWeapon.break_value).ToList();
                case "Defense":
                    return list.OrderByDescending(n => n.userWeapon.defense).ToList();
                case "Memory":
                    return list.OrderByDescending(n => n.userWeapon.affection).ToList();
                case "Karma":
                    return list.OrderByDescending(n => n.userWeapon.mature).ToList();
                case "Get":
                    return list.OrderByDescending(n => n.userWeapon.id).ToList();
                case "Fav":
                    return list.OrderByDescending(n => n.userWeapon.favorite).ToList();
                default:
                    return list.OrderByDescending(n => n.hp).ToList();
            }
        }
    }
}
