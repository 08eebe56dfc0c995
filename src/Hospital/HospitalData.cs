/*
 * Holds the client-side copy of repair-dock and user-weapon state received from the server, along
 * with the current weapon sort order. SetDockData replaces everything from a fresh DockData and
 * records a local timestamp per dock, so GetAdvancedTime can count down time_left without another
 * request. SetRepairResult later patches one dock and one weapon from a repair response.
 * ChangeSort rebuilds SortUserWeaponIds from the weapon dictionary, so it only gives a full list
 * after userWeapons is filled, which SetDockData does before sorting.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using UnityEngine;

namespace Hospital
{
    public class HospitalData
    {
        public const string EmeraldShortageMessage = "エメラルドが不足しています";

        /// <summary>
        /// Keyed by user weapon id and rebuilt whole by SetDockData; ToDictionary throws if the
        /// response carries the same id twice.
        /// </summary>
        private Dictionary<int, UserWeapon> userWeapons;
        /// <summary>
        /// Maps a dock sequence to the Time.realtimeSinceStartup value at which that dock's
        /// time_left was received; GetAdvancedTime measures elapsed time from it.
        /// </summary>
        private Dictionary<int, float> dockTimes = new Dictionary<int, float>();

        public int LostCost { get; private set; }
        public string ConfirmMessage { get; private set; }
        public int AdditionSequence { get; private set; }
        public Dock[] Docks { get; private set; }
        public WeaponSort Sort { get; private set; }
        public int[] SortUserWeaponIds { get; private set; }

        public bool DockFull
        {
            // Checks that every dock reports a positive finish_time; an empty Docks array gives
            // true because All holds vacuously.
            get { return Docks.All(d => 0 < d.finish_time); }
        }
        
        public void SetDockData(DockData data)
        {
            LostCost = data.lost_repair_emerald_cost;
            ConfirmMessage = data.open_confirm_message;
            userWeapons = data.user_weapons.ToDictionary(uw => uw.id);
            
            // Sorting reads only userWeapons, so it can run here before Docks is replaced.
            UpdateSortData();

            Docks = data.docks;
            // Sorts the received array in place, ascending by sequence, so lookups by index follow
            // sequence order.
            System.Array.Sort(Docks, (a, b) => a.sequence.CompareTo(b.sequence));

            var additionDock = System.Array.Find(Docks, d => d.locked);
            // The first locked dock in sequence order is taken as the one to offer; -1 means none
            // is locked.
            AdditionSequence = additionDock == null ? -1 : additionDock.sequence;

            dockTimes.Clear();
            
            // One timestamp is shared by all docks, so every dock's countdown starts from this
            // load.
            var time = Time.realtimeSinceStartup;
            
            foreach (var dockData in Docks)
            {
                dockTimes[dockData.sequence] = time;
            }
        }

        public UserWeapon SetRepairResult(RepairResult result)
        {
            Nordatro.Notification.Add(result.notification);
            Menu.UserManager.emerald = result.emerald_amount;
            
            // This is an array index, not a sequence value; FindIndex gives -1 when no dock
            // matches, and indexing with -1 throws IndexOutOfRangeException.
            var sequence = System.Array.FindIndex(Docks, d => d.sequence == result.dock.sequence);
            Docks[sequence] = result.dock;
            // Resets the countdown baseline for the repaired dock only; other docks keep their
            // earlier timestamps.
            dockTimes[result.dock.sequence] = Time.realtimeSinceStartup;
            
            // Inserts or replaces the weapon, and the caller gets back the stored instance.
            userWeapons[result.user_weapon.id] = result.user_weapon;

            return userWeapons[result.user_weapon.id];
        }

        public void ChangeSort(WeaponSort sort)
        {
            if (Sort != sort)
            {
                // The choice is saved to game data as the enum name, which Clear later reads back.
                Nordatro.GameData.RepairOrder = sort.ToString();
                Sort = sort;
            }
            
            Sort = sort;
            
            // Weapons whose TryGetWeapon returns null are dropped, so SortUserWeaponIds can hold
            // fewer ids than userWeapons.
            var ordered = userWeapons.Values
                .Where(uw => uw.TryGetWeapon() != null);

            // HpRate puts the lowest HP rate first, breaks ties by LP rate, then by the weapon's
            // sort_order; any other sort leads with LP rate instead. Example: HP rates 0.2 and 0.5
            // put the 0.2 weapon first under HpRate, whatever their LP rates.
            if (Sort == WeaponSort.HpRate)
            {
                ordered = ordered
                    .OrderBy(uw => uw.HpRate())
                    .ThenBy(uw => uw.LpRate())
                    .ThenBy(uw => uw.TryGetWeapon().sort_order);
            }
            else
            {
                ordered = ordered
                    .OrderBy(uw => uw.LpRate())
                    .ThenBy(uw => uw.HpRate())
                    .ThenBy(uw => uw.TryGetWeapon().sort_order);
            }

            SortUserWeaponIds = ordered.Select(uw => uw.id).ToArray();
        }

        /// <summary>
        /// Re-applies the current sort so SortUserWeaponIds reflects the latest userWeapons.
        /// </summary>
        public void UpdateSortData()
        {
            ChangeSort(Sort);
        }

        public Dock FindDock(int sequence)
        {
            // Returns null when no dock has that sequence.
            return System.Array.Find(Docks, d => d.sequence == sequence);
        }

        public UserWeapon GetUserWeapon(int id)
        {
            return !userWeapons.ContainsKey(id) ? null : userWeapons[id];
        }

        /// <summary>
        /// For a busy dock, subtracts the seconds elapsed since receipt from time_left, floors the
        /// result at 0 and truncates it. Example: time_left 300 received 120.7 s ago gives
        /// (int)179.3 = 179. A dock with finish_time 0 or less, or with no timestamp, gives 0.
        /// </summary>
        public int GetAdvancedTime(Dock dock)
        {
            if (0 < dock.finish_time && dockTimes.ContainsKey(dock.sequence))
            {
                var passTime = Time.realtimeSinceStartup - dockTimes[dock.sequence];
                return (int)Mathf.Max(0, dock.time_left - passTime);
            }

            return 0;
        }



        public void Clear()
        {
            // Only an HpRate sort is restored from the saved RepairOrder: a saved string
            // containing the LpRate name switches to LpRate, and anything else keeps HpRate. Other
            // sorts are left as they are.
            if (Sort == WeaponSort.HpRate)
            {
                var order = Nordatro.GameData.RepairOrder;
                if (order.Contains(WeaponSort.LpRate.ToString()))
                {
                    Sort = WeaponSort.LpRate;
                }
                else
                {
                    Sort = WeaponSort.HpRate;
                }
            }
        }
    }
}
