/*
 * Splits a dictionary into two new dictionaries: the first splitCount entries in the source's
 * enumeration order, and all the rest. Weapons, jobs and weapon-book entries each have an overload
 * that follows this rule.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Entity;
using Model;
using Menu;

namespace Menu
{
    public class ClientDataUtil
    {
        /// <summary>
        /// Example: five entries with splitCount 3 give dictionaries of 3 and 2. A splitCount of 0
        /// or less leaves the first empty, and one at or above the count leaves the second empty.
        /// The result always holds exactly two dictionaries, and the source is not modified.
        /// </summary>
        public static List <Dictionary <int, ClientWeapon>> WeaponListSplitter(Dictionary<int, ClientWeapon> weaponList, int splitCount)
        {
            Dictionary<int, ClientWeapon> tmpWeaponList = weaponList.Select(t => new { Key = t.Key, Value = t.Value }).Take(splitCount).ToDictionary(t => t.Key, t => t.Value);
            Dictionary<int, ClientWeapon> weaponList2 = weaponList.Select(t => new { Key = t.Key, Value = t.Value }).Skip(splitCount).ToDictionary(t => t.Key, t => t.Value);

            return new List<Dictionary<int, ClientWeapon>> { tmpWeaponList, weaponList2 };
        }

        /// <summary>
        /// Same rule as the weapon version, applied to jobs.
        /// </summary>
        public static List<Dictionary<int, ClientJob>> JobListSplitter(Dictionary<int, ClientJob> jobList, int splitCount)
        {
            Dictionary<int, ClientJob> tmpJobList = jobList.Select(t => new { Key = t.Key, Value = t.Value }).Take(splitCount).ToDictionary(t => t.Key, t => t.Value);
            Dictionary<int, ClientJob> jobList2 = jobList.Select(t => new { Key = t.Key, Value = t.Value }).Skip(splitCount).ToDictionary(t => t.Key, t => t.Value);

            return new List<Dictionary<int, ClientJob>> { tmpJobList, jobList2 };
        }

        /// <summary>
        /// Same split rule as WeaponListSplitter, for the weapon book's entries.
        /// </summary>
        public static List<Dictionary<int, WeaponCollection>> WeaponListSplitter(Dictionary<int, WeaponCollection> weaponList, int splitCount)
        {
            Dictionary<int, WeaponCollection> first = weaponList.Take(splitCount).ToDictionary(t => t.Key, t => t.Value);
            Dictionary<int, WeaponCollection> second = weaponList.Skip(splitCount).ToDictionary(t => t.Key, t => t.Value);

            return new List<Dictionary<int, WeaponCollection>> { first, second };
        }
    }
}
