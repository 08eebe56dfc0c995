/*
 * Filters and orders job entries shown as UI objects, each GameObject in parentList sharing its
 * key with a ClientJob in jobs. Filtering is the entry point: it reactivates every object, narrows
 * jobs by element or weapon type through the ClientJob ability counts, and deactivates objects
 * whose key fell out. It then ranks jobs by rarity, level or id, reading fields by name through
 * reflection. Each job's rank is written into its GameObject's name, and whichever UITable or
 * UIGrid the constructor received is repositioned using a numeric name comparison. filteredJobs
 * holds the last filter result between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Menu
{
    public class JobSort
    {
        public enum SortType
        {
            Class,
            Level,
            Id
        }

        public enum FilterType
        {
            All,
            Light,
            Dark,
            Fire,
            Water,
            Wind,
            Axe,
            LongBow,
            Bow,
            Wrestling,
            Grimoire,
            Sword,
            LargeSword,
            Scythe,
            Spear,
            Staff,
            LongSword,
            Throwing,
        }

        //directory for converting enums into numbers
        private Dictionary<FilterType, int> typeList = new Dictionary<FilterType, int>
        {
            { FilterType.All, 0 },{ FilterType.LongSword, 1 },{ FilterType.LargeSword, 2 },{ FilterType.Sword, 3 },
            { FilterType.Staff, 4 },{ FilterType.Bow, 5 },{ FilterType.LongBow, 6 },{ FilterType.Axe, 7 },
            { FilterType.Spear, 8 },{ FilterType.Throwing, 9 },{ FilterType.Wrestling, 10 },{ FilterType.Grimoire, 11 },
            { FilterType.Scythe, 12 }
        };

        //convert element to number
        private Dictionary<FilterType, int> elementList = new Dictionary<FilterType, int>
        {
            { FilterType.All, 0 },{ FilterType.Fire, 1 },{ FilterType.Water, 2 },{ FilterType.Wind, 3 },
            { FilterType.Light, 4 },{ FilterType.Dark, 5 }
        };


        /// <summary>
        /// These are field names read by reflection: ClientJob must expose a public field named
        /// userJob, and that object must expose a public field named job, or GetField returns null
        /// and the lookup throws NullReferenceException.
        /// </summary>
        private const string userJobLabel = "userJob";
        private const string jobLabel = "job";

        /// <summary>
        /// Only one of table and grid is set, by whichever constructor was used; Execute checks
        /// table first and falls back to grid.
        /// </summary>
        private UITable table;
        private UIGrid grid;
        /// <summary>
        /// Keyed by the same ids as jobs; Execute also indexes it with each userJob.id, so those
        /// ids must be keys here too or the indexer throws KeyNotFoundException.
        /// </summary>
        Dictionary<int, GameObject> parentList;
        Dictionary<int, ClientJob> jobs;
        Dictionary<int, ClientJob> filteredJobs;

        public JobSort(UITable parent, Dictionary<int, GameObject> parentList, Dictionary<int, ClientJob> jobs)
        {
            table = parent;
            this.parentList = parentList;
            this.jobs = jobs;
        }

        public JobSort(UIGrid parent, Dictionary<int, GameObject> parentList, Dictionary<int, ClientJob> jobs)
        {
            grid = parent;
            this.parentList = parentList;
            this.jobs = jobs;
        }

        /// <summary>
        /// Visibility depends only on filterType, while the final order comes from the sortType
        /// switch at the end; both steps run on every call, so a filter change also reapplies the
        /// sort.
        /// </summary>
        public void Filtering(FilterType filterType, SortType sortType)
        {

            // Reactivating first brings back objects hidden by a previous filter before the new
            // filter decides which ones to hide.
            foreach (var tmpObject in parentList.Values)
            {
                tmpObject.SetActive(true);  //all GameObject active = true
            }

            //which filter do we want? 
            switch (filterType)
            {
                case FilterType.All:
                    // All shares the jobs instance itself rather than a filtered copy.
                    filteredJobs = jobs;
                    break;
                case FilterType.Axe:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                case FilterType.Bow:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                case FilterType.Dark:
                    filteredJobs = ElementFilter(filterType, jobs);
                    break;
                case FilterType.Fire:
                    filteredJobs = ElementFilter(filterType, jobs);
                    break;
                case FilterType.Grimoire:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                case FilterType.LargeSword:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                case FilterType.Light:
                    filteredJobs = ElementFilter(filterType, jobs);
                    break;
                case FilterType.LongBow:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                case FilterType.LongSword:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                case FilterType.Scythe:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                case FilterType.Spear:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                case FilterType.Staff:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                case FilterType.Sword:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                case FilterType.Throwing:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                case FilterType.Water:
                    filteredJobs = ElementFilter(filterType, jobs);
                    break;
                case FilterType.Wind:
                    filteredJobs = ElementFilter(filterType, jobs);
                    break;
                case FilterType.Wrestling:
                    filteredJobs = WeaponTypeFilter(filterType, jobs);
                    break;
                default:
                    break;
            }

            // Reordering changes only the enumeration order of the new dictionary; the loop below
            // only tests key membership, so the displayed order comes from the later Execute call.
            filteredJobs = Sort(sortType, filteredJobs);

            //ParentListのClientJobとキーが一致するもののnameを変更
            //一致しなければ"Active:False"
            foreach (var tmpObject in parentList)
            {
                if (filteredJobs.Keys.Contains(tmpObject.Key))
                {
                    // Execute then overwrites this with each entry's rank, because it names the
                    // object of every userJob.id in jobs.
                    parentList[tmpObject.Key].name = 0.ToString();  //reset name
                }
                else
                {
                    parentList[tmpObject.Key].SetActive(false);
                }
            }

            // The initial "level" is replaced in every branch; the chosen label is a field name
            // that MasterSort or UserJobSort reads through reflection.
            string key = "level";

            switch (sortType)
            {
                // Class ranks by the rarity field of userJob.job, and every branch sorts
                // descending, so the highest rarity gets rank 0.
                case SortType.Class:
                    key = "rarity";
                    Execute(MasterSort(key, false));
                    break;
                case SortType.Level:
                    key = "level";
                    Execute(UserJobSort(key, false));
                    break;
                // SortType.Id and any other value rank by userJob.id, highest first.
                default:
                    key = "id";
                    Execute(UserJobSort(key, false));
                    break;
            }
        }


        /// <summary>
        /// sort userJob
        /// </summary>
        /// <param name="sortType">what you want to sort</param>
        /// <param name="userJobs">All userJobs</param>
        /// <returns></returns>
        private Dictionary<int, ClientJob> Sort(SortType sortType, Dictionary<int, ClientJob> userJobs)
        {
            // Both ordering branches sort descending and rebuild a dictionary holding the same
            // keys and values, so the key set Filtering tests is unchanged; Id returns the input
            // instance itself.
            switch (sortType)
            {
                case SortType.Class:
                    return userJobs.OrderByDescending(n => n.Value.userJob.job.rarity).ToDictionary(m => m.Key, m => m.Value);
                case SortType.Level:
                    return userJobs.OrderByDescending(n => n.Value.userJob.level).ToDictionary(m => m.Key, m => m.Value);
                default:
                    return userJobs;
            }
        }

        /// <summary>
        /// make Dictionary that's type is ClientJob
        /// </summary>
        /// <param name="type"></param>
        /// <param name="userJobs"></param>
        /// <returns></returns>
        private Dictionary<int, ClientJob> ElementFilter(FilterType type, Dictionary<int, ClientJob> userJobs)
        {
            MakenLog.Debug(type);

            // elementList turns the filter into a numeric code, for example Fire gives 1 and Dark
            // gives 5, and a job stays when GoodElementAbilityCount for that code is above zero. A
            // filter missing from elementList would throw KeyNotFoundException, which Filtering
            // avoids by passing only element filters here.
            var dic = userJobs.Where((v, i) => v.Value.GoodElementAbilityCount(elementList[type]) > 0).ToDictionary(m => m.Key, m => m.Value);

            return dic;
        }

        private Dictionary<int, ClientJob> WeaponTypeFilter(FilterType type, Dictionary<int, ClientJob> userJobs)
        {
            // Same pattern as ElementFilter but with typeList codes: Sword gives 3 and Scythe 12,
            // so Sword keeps jobs whose GoodWeaponTypeAbilityCount(3) is positive.
            var dic = userJobs.Where((v, i) => v.Value.GoodWeaponTypeAbilityCount(typeList[type]) > 0).ToDictionary(m => m.Key, m => m.Value);

            return dic;
        }


        private object GetPropertyValue(KeyValuePair<int, ClientJob> obj, string label)
        {
            // Reads a public property by name; GetProperty returns null when none exists, and the
            // chained GetValue call then throws NullReferenceException.
            return obj.Value.GetType().GetProperty(label).GetValue(obj.Value, null);
        }


        /// <summary>
        /// Sort by job
        /// </summary>
        /// <param name="sortLabel">key</param>
        /// <param name="isAsk">Order by : Ask(true), Desc(false)</param>
        /// <returns>sorted userJobIds(int list)</returns>
        private IEnumerable<int> MasterSort(string sortLabel, bool isAsk)
        {
            // The query is deferred, so ordering runs only when Execute calls ToList. It ranks
            // every job in jobs, not only filteredJobs, and yields userJob.id values in order.
            // Keys are compared as object through the default comparer, so the field's type must
            // implement IComparable.
            if (isAsk)
                return jobs.OrderBy(n => GetMasterObject(n, sortLabel)).Select(n => n.Value.userJob.id);
            else
                return jobs.OrderByDescending(n => GetMasterObject(n, sortLabel)).Select(n => n.Value.userJob.id);
        }

        /// <summary>
        /// Sort by userJob
        /// </summary>
        /// <param name="sortLabel">key</param>
        /// <param name="isAsk">Order by : Ask(true), Desc(false)</param>
        /// <returns>sorted userJobIds(int list)</returns>
        private IEnumerable<int> UserJobSort(string sortLabel, bool isAsk)
        {
            // Same as MasterSort, but the key is read directly from the userJob object, such as
            // its level or id field.
            if (isAsk)
                return jobs.OrderBy(n => GetUserJobObject(n, sortLabel)).Select(n => n.Value.userJob.id);
            else
                return jobs.OrderByDescending(n => GetUserJobObject(n, sortLabel)).Select(n => n.Value.userJob.id);
        }

        /// <summary>
        /// Refresh POrtraitList name by tmpList(userJobIds)
        /// </summary>
        /// <param name="tmpList"></param>
        private void Execute(IEnumerable<int> tmpList)
        {
            var idList = tmpList.ToList();

            // Each id's object is named after its position: ids [7, 3, 9] name object 7 "0",
            // object 3 "1" and object 9 "2".
            foreach (var tmp in idList.Select((v, i) => new { v, i }))
            {
                parentList[tmp.v].name = tmp.i.ToString();
            }
            if (table != null)
            {
                // Numeric custom sorting is turned on only for this reposition and then turned off so
                // later Reposition calls keep the layout; "10" sorts after "2".
                table.onCustomSort = SortByNumericName;
                table.sorting = UITable.Sorting.Custom;
                table.Reposition();
                table.sorting = UITable.Sorting.None;
                table.onCustomSort = null;
            }
            else if (grid != null)
            {
                // Unlike the table branch, the grid's sorting mode is left as configured; only the
                // comparison is swapped in and then removed.
                GridReposition();
            }
        }

        private void GridReposition()
        {
            grid.onCustomSort = SortByNumericName;
            grid.Reposition();
            grid.onCustomSort = null;
        }

        /// <summary>
        /// Get userJob sorting key
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="label">key</param>
        /// <returns></returns>
        private object GetUserJobObject(KeyValuePair<int, ClientJob> obj, string label)
        {
            // Two reflection hops: first ClientJob's userJob field, then the named field on that
            // object.
            var userJob = GetFieldValue(obj, userJobLabel);

            return GetObject(userJob, label);
        }

        /// <summary>
        /// Get job sorting key
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="label">key</param>
        /// <returns></returns>
        private object GetMasterObject(KeyValuePair<int, ClientJob> obj, string label)
        {
            // Three hops ending on userJob.job, so the label names a field of the job master
            // rather than of userJob.
            var userJob = GetFieldValue(obj, userJobLabel);
            var job = GetObject(userJob, jobLabel);


            return GetObject(job, label);
        }


        private object GetFieldValue(KeyValuePair<int, ClientJob> obj, string label)
        {
            return obj.Value.GetType().GetField(label).GetValue(obj.Value);
        }

        private object GetObject(object value, string label)
        {
            // Works on any object; a null value throws NullReferenceException at GetType.
            return value.GetType().GetField(label).GetValue(value);
        }


        /// <summary>
        /// its function is that make "11" is more big than "2"
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns>if fail it return alphabetical sorted result</returns>
        public static int SortByNumericName(Transform a, Transform b)
        {
            // Comparing parsed decimals orders "9" before "10", which a plain string comparison
            // reverses because '1' sorts before '9'. If either name does not parse, both are
            // compared as strings with the culture-sensitive string.Compare.
            decimal decA, decB;
            // 双方が数値かどうか調べて、数値だったら数値の差を返す
            if (decimal.TryParse(a.name, out decA) && decimal.TryParse(b.name, out decB))
                return decA.CompareTo(decB);
            // 数値じゃなかったから普通に文字列の差を返す
            return string.Compare(a.name, b.name);
        }
    }

}
