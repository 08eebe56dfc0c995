/*
 * Keeps the orderings the formation screen uses. SetDeckData stores the deck sequence order plus
 * the weapon and job id lists from UserDeckData and hands the data to DeckData. The weapon and job
 * ids are re-sorted on demand with the current WeaponSort and JobSort. Index lookups go through
 * the sorted arrays, resolve the record through DeckData, and return null outside the array.
 */
using Nordatro;
using Nordatro.Sort;
using Model;
using System.Linq;

namespace Formation
{
    public class FormationData
    {
        private int[] weaponIds = null;
        private int[] jobIds = null;

        #region deck
        public int[] SortDecks { get; private set; }
        public void SetDeckData(UserDeckData data)
        {
            // Deck order follows user_decks as received, so index 0 is the first deck in the
            // response, not necessarily sequence 1.
            SortDecks = data.user_decks.Select(ud => ud.sequence).ToArray();
            weaponIds = data.user_weapons.Select(uw => uw.weapon_id).ToArray();
            jobIds = data.user_jobs.Select(uj => uj.job_id).ToArray();

            // The Get methods below read records from DeckData, so this must run before any
            // lookup.
            DeckData.SetUserDeckData(data);
        }

        public UserDeck GetSortUserDeck(int index)
        {
            // Any index outside the array, such as -1, returns null instead of throwing.
            if (0 <= index && index < SortDecks.Length)
            {
                return GetUserDeck(SortDecks[index]);
            }

            return null;
        }

        public UserDeck GetUserDeck(int sequence)
        {
            return DeckData.UserDeck(sequence);
        }

        public int GetUserDeckIndex(int sequence)
        {
            // Maps a deck sequence back to its position in SortDecks through FindDataIndex.
            return SortDecks.FindDataIndex(seq => seq == sequence);
        }
        #endregion deck

        #region weapon
        public WeaponSort WeaponSort { get; set; }

        public int[] SortWeaponIds { get; private set; }
        public int[] UpdateSortUserWeapon()
        {
            // Resolves each stored id to its UserWeapon, sorts with the current WeaponSort, and
            // keeps only the weapon_id values. It needs SetDeckData to have run and WeaponSort to
            // be set, which Clear does.
            var ids = weaponIds.Select(id => GetUserWeapon(id)).SortIds(WeaponSort, uw => uw.weapon_id);
            SortWeaponIds = ids;

            return ids; // 確認用
        }

        public UserWeapon GetSortUserWeapon(int index)
        {
            // SortWeaponIds stays null until UpdateSortUserWeapon has run, so that call must come
            // first.
            if (0 <= index && index < SortWeaponIds.Length)
            {
                return GetUserWeapon(SortWeaponIds[index]);
            }

            return null;
        }

        public UserWeapon GetUserWeapon(int id)
        {
            return DeckData.UserWeapon(id);
        }
        #endregion weapon

        #region job
        public JobSort JobSort { get; set; }

        public int[] SortJobIds { get; private set; }
        public int[] UpdateSortUserJob()
        {
            // Same flow as for weapons. ActionJob sets the slot's weapon on JobSort just before
            // calling this, so the order can depend on it.
            var ids = jobIds.Select(id => GetUserJob(id)).SortIds(JobSort, uj => uj.job_id);
            SortJobIds = ids;

            return ids; // 確認用
        }

        public UserJob GetSortUserJob(int index)
        {
            if (0 <= index && index < SortJobIds.Length)
            {
                return GetUserJob(SortJobIds[index]);
            }

            return null;
        }

        public UserJob GetUserJob(int id)
        {
            return DeckData.UserJob(id);
        }
        #endregion job

        #region gemeric
        /// <summary>
        /// Restores the sort settings from SortMenuData, where the list and sort panels save the
        /// user's last choice. The id arrays are left as they are.
        /// </summary>
        public void Clear()
        {
            WeaponSort = SortMenuData.FormationWeaponSort;
            JobSort = SortMenuData.FormationJobSort;
        }

        #endregion gemeric
    }
}
