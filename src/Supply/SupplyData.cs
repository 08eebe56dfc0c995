/*
 * Holds the supply screen's model: the decks sorted by sequence, every user weapon keyed by id,
 * the ids the player has selected for supply and the ids returned by the last supply call.
 * SetUserDeckData must run before SetSupplyResult, since that method walks UserDecks and the
 * weapon map that SetUserDeckData fills. Selection is kept as ids, so it survives when
 * SetSupplyResult swaps in new weapon objects, and TotalSupplyCost resolves each id against the
 * current map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;

namespace Supply
{
    public class SupplyData
    {
        /// <summary>
        /// Keyed by weapon id; a later entry with the same id overwrites the earlier one.
        /// </summary>
        private Dictionary<int, UserWeapon> userWeapons = new Dictionary<int, UserWeapon>();
        private HashSet<int> supplyIds = new HashSet<int>();
        private HashSet<int> resultIds = new HashSet<int>();

        public UserDeck[] UserDecks { get; private set; }

        public IDictionary<int, UserWeapon> UserWeapons
        {
            get { return userWeapons; }
        }

        public IEnumerable<UserWeapon> OutUserWeapons
        {
            // Weapons whose user_deck_sequence is zero or less; DeckList shows these on the extra
            // page after the last deck.
            get { return userWeapons.Values.Where(uw => uw.user_deck_sequence <= 0); }
        }

        public IEnumerable<UserWeapon> OutSupplyUserWeapons
        {
            get { return OutUserWeapons.Where(uw => 0 < uw.SupplyCost()); }
        }

        public void SetUserDeckData(UserDeckData data)
        {
            UserDecks = data.user_decks;
            // Sorts the array held by data in place, ascending by sequence, so deck index i
            // matches page i in DeckList.
            Array.Sort(UserDecks, DeckSort);

            userWeapons.Clear();
            foreach (var weapon in data.user_weapons)
            {
                userWeapons[weapon.id] = weapon;
            }
        }

        private int DeckSort(UserDeck a, UserDeck b)
        {
            return a.sequence.CompareTo(b.sequence);
        }

        public void SetSupplyResult(SupplyResult result)
        {
            foreach (var uWeapon in result.user_weapons)
            {
                // Result entries replace the stored objects, so each weapon keeps the deck
                // sequence of its stored copy rather than whatever the result carries.
                if (userWeapons.ContainsKey(uWeapon.id)) uWeapon.user_deck_sequence = userWeapons[uWeapon.id].user_deck_sequence;
                userWeapons[uWeapon.id] = uWeapon;
                resultIds.Add(uWeapon.id);
            }

            foreach (var deck in UserDecks)
            {
                for (int i = 0; i < deck.user_weapons.Length; i++)
                {
                    // Also swaps deck slots to the result objects, so deck pages and the map show
                    // the same updated weapon.
                    var tmp = Array.Find(result.user_weapons, uw => uw.id == deck.user_weapons[i].id);
                    if (tmp != null) deck.user_weapons[i] = tmp;
                }
            }

            Menu.UserManager.nextMpRecoveryTime = result.next_mp_recovery_time;
            Menu.UserManager.mp = result.mp;
        }

        public void AddSupply(UserWeapon uWeapon)
        {
            supplyIds.Add(uWeapon.id);
        }

        public void RemoveSupply(UserWeapon uWeapon)
        {
            supplyIds.Remove(uWeapon.id);
        }

        public bool ContainsSupply(UserWeapon uWeapon)
        {
            return supplyIds.Contains(uWeapon.id);
        }

        public int[] GetSupplyIds()
        {
            return supplyIds.ToArray();
        }

        public void ClearSupply()
        {
            supplyIds.Clear();
        }

        public bool ContainsResult(UserWeapon uWeapon)
        {
            return resultIds.Contains(uWeapon.id);
        }

        public void ClearResult()
        {
            resultIds.Clear();
        }

        public int TotalSupplyCost()
        {
            // Every selected id must exist in the map; with nothing selected the sum is 0, which
            // greys the supply button in UIMenu.
            return supplyIds.Sum(id => userWeapons[id].SupplyCost());
        }

        public void Clear()
        {
            userWeapons.Clear();
            supplyIds.Clear();
            resultIds.Clear();
            UserDecks = null;
        }
    }
}
