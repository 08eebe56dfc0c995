/*
 * Holds the item screen's user items and user weapons together with their sort settings.
 * SetItemList stores the items and attaches master data, and lookups cache item id to array index.
 * Weapons are kept in a dictionary by id. CreateSortUserWeapons orders them by the weapon sort,
 * then by a DisabledCheck key for the item being used. Clear drops the lists and restores sort
 * settings from GameData.
 */
using System.Collections.Generic;
using Model;
using Nordatro;

namespace Item
{
    public class ItemData
    {
        private UserItem[] userItems = null;
        private Dictionary<int, Model.UserWeapon> userWeapons = null;

        /// <summary>
        /// Maps item_id to an index into userItems; the indexes hold only for the current array,
        /// which is why SetItemList clears it.
        /// </summary>
        private Dictionary<int, int> itemMap = new Dictionary<int, int>();
        private Nordatro.Sort.ItemSort itemSort = new Nordatro.Sort.ItemSort();
        private Nordatro.Sort.WeaponSort weaponSort = new Nordatro.Sort.WeaponSort();


        public int[] ItemSortIds { get; private set; }
        public int[] SortUserWeaponIds { get; private set; }

        public bool IsItemGrid { get; set; }

        public Nordatro.Sort.ItemSort ItemSort
        {
            get { return itemSort; }
            set { itemSort = value; }
        }

        public Nordatro.Sort.WeaponSort WeaponSort
        {
            get { return weaponSort; }
            set { weaponSort = value; }
        }

        public string NotUsableErrorMessage { get; private set; }
        public string LimitOverErrorMessage { get; private set; }


        public void SetItemList(UserItemList list)
        {
            NotUsableErrorMessage = list.item_not_usable_error_message;
            LimitOverErrorMessage = list.limit_over_error_message;

            userItems = list.user_items;

            itemMap.Clear();
            // Items with no master entry keep whatever item value they already had.
            foreach (var userItem in userItems)
            {
                var item = MasterData.GetItem(userItem.item_id);
                if (item != null)
                    userItem.item = item;
            }
        }

        public int[] UpdatesSortUserItems()
        {
            // The sorted ids are stored as ItemSortIds as well as returned.
            int[] sorted = userItems.SortItemIds(itemSort);
            ItemSortIds = sorted;
            return sorted;
        }

        public Model.UserItem FindUserItem(int itemId)
        {
            // A cache hit skips the search; misses scan linearly and only found indexes are
            // cached, so an unknown id is scanned again on every call.
            if (itemMap.ContainsKey(itemId))
                return userItems[itemMap[itemId]];

            Model.UserItem userItem = null;

            int idx = GenericExtensions.FindDataIndex(userItems,
                delegate (Model.UserItem ui) { return ui.item_id == itemId; });

            if (0 <= idx)
            {
                userItem = userItems[idx];
                itemMap[itemId] = idx;
            }

            return userItem;
        }

        public void AddItemQuantity(int itemId, int count)
        {
            // Unknown item ids are ignored; count is added as given, so a negative count lowers
            // the quantity.
            Model.UserItem userItem = FindUserItem(itemId);
            if (userItem != null)
                userItem.quantity += count;
        }

        public void SetUserWeapon(UserWeaponList list)
        {
            // Keyed by UserWeapon.id; duplicate ids make ToDictionary throw.
            userWeapons = System.Linq.Enumerable.ToDictionary(list.user_weapons, delegate (Model.UserWeapon uw) { return uw.id; });
        }

        public void UpdateUserWeapon(Model.UserWeapon uWeapon)
        {
            // Ignored before SetUserWeapon has run; otherwise it adds or replaces the entry by id.
            if (userWeapons != null)
                userWeapons[uWeapon.id] = uWeapon;
        }

        public int[] CreateSortUserWeapons()
        {
            IEnumerable<Model.UserWeapon> weapons = userWeapons.Values.SortIds(weaponSort, delegate (Model.UserWeapon uw) { return uw; });

            var userItem = FindUserItem(ItemManager.State.UseItemId);
            if (userItem != null)
            {
                // OrderBy is stable, so weapons with an equal DisabledCheck key keep the order
                // weaponSort produced.
                weapons = System.Linq.Enumerable.OrderBy(weapons, delegate (Model.UserWeapon uw) { return UI.WeaponItem.DisabledCheck(uw, userItem); });
            }

            // Only ids are kept; GetUserWeapon maps them back to weapons.
            int[] sortIds = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(weapons, delegate (Model.UserWeapon uw) { return uw.id; }));

            SortUserWeaponIds = sortIds;

            return sortIds;
        }

        public Model.UserWeapon GetUserWeapon(int id)
        {
            return userWeapons.TryGetValue(id);
        }

        public void Clear()
        {
            userItems = null;
            userWeapons = null;

            itemMap.Clear();
            itemSort.Clear();
            // The filter is reset to None, while equip, reverse and order are read back from
            // GameData.
            itemSort.filter = Nordatro.Sort.ItemSort.Filter.None;
            weaponSort.Clear();
            weaponSort.equip = GameData.ItemPartySortOrder;
            weaponSort.reverse = GameData.ItemSortIsReverse;

            // If the stored ItemOrder string does not parse, the order falls back to Get.
            if (!EnumCommon.TryParse(GameData.ItemOrder, out weaponSort.order))
                weaponSort.order = Nordatro.Sort.WeaponSort.Order.Get;
        }
    }
}
