/*
 * A static cache of the user's weapons, jobs and decks, keyed by weapon id, job id and DeckKey.
 * The party loader fills the three dictionaries. The Set and Remove methods then keep each
 * weapon's inDeck and key, and each job's keys list, in step with the weapons and jobs maps of
 * each deck. Slot changes should therefore go through these methods rather than through the
 * dictionaries directly. The query methods filter the caches for weapons in or out of decks, jobs
 * that fit a slot, and weapons low on MP.
 */
using System.Collections.Generic;
using Nordatro;
using Menu;
using Model;

using System.Linq;

public static class DeckManager
{
    public static int sourceId = 0;

    private static Dictionary<Menu.DeckKey, ClientDeck> userDecks
        = new Dictionary<Menu.DeckKey, ClientDeck>();
    public static Dictionary<int, ClientWeapon> userWeapons = new Dictionary<int, ClientWeapon>();
    public static Dictionary<int, ClientJob> userJobs = new Dictionary<int, ClientJob>();

    public static void UpdateUserWeapon(UserWeapon userWeapon)
    {
        // Throws KeyNotFoundException if the id is not already cached. The cached wrapper is
        // replaced by a new ClientWeapon built from the incoming data under the same id.
        var oldWeapon = userWeapons[userWeapon.id];
        var updateWeapon = new ClientWeapon(userWeapon);
        userWeapons.Remove(oldWeapon.userWeapon.id);
        userWeapons.Add(updateWeapon.userWeapon.id, updateWeapon);
    }

    public static void SetDeck(DeckKey deckKey, ClientDeck deck)
    {
        // The indexer overwrites any deck already stored under this key instead of throwing on a
        // duplicate.
        userDecks[deckKey] = deck;
    }

    public static void DeckClear()
    {
        userDecks.Clear();
    }

    public static int DeckCount
    {
        get { return userDecks.Count; }
    }

    public static void SetJob(PositionKey positionKey, ClientJob job)
    {
        // Refreshes the job's master data from its job_id before placing it. The cached job entry
        // and the deck for this position must already exist, or a lookup below throws.
        job.userJob.job = MasterData.GetJob(job.userJob.job_id);
        userJobs[job.userJob.id].inDeck = true;
        // Jobs keep a list of positions because one job can sit in several slots. A copy of the
        // key is stored, so later changes to the caller's key do not touch it.
        userJobs[job.userJob.id].keys.Add(new PositionKey(positionKey));
        userDecks[new DeckKey(positionKey)].SetJob(job, positionKey);
    }

    public static void SetWeapon(PositionKey positionKey, ClientWeapon weapon)
    {
        userWeapons[weapon.userWeapon.id].inDeck = true;
        // A weapon records a single key, unlike a job, so placing it again overwrites its earlier
        // position.
        userWeapons[weapon.userWeapon.id].key = positionKey;
        userDecks[new DeckKey(positionKey)].SetWeapon(weapon, positionKey);
    }

    public static ClientWeapon GetClientWeapon(PositionKey positionKey)
    {
        return userDecks[new DeckKey(positionKey)].weapons[positionKey];
    }

    public static void RemoveWeapon(PositionKey positionKey)
    {
        var clientWeapon = userDecks[new DeckKey(positionKey)].weapons[positionKey];
        userWeapons[clientWeapon.userWeapon.id].inDeck = false;
        // Position (0,0,0) marks a weapon as placed nowhere.
        userWeapons[clientWeapon.userWeapon.id].key = new PositionKey(0, 0, 0);
        userDecks[new DeckKey(positionKey)].weapons.Remove(positionKey);
    }

    public static void RemovePair(PositionKey key)
    {
        // Each step throws if its slot entry is missing, and the job is removed before the weapon
        // is looked up.
        RemoveJob(key);
        RemoveWeapon(key);
    }

    public static void RemoveJob(PositionKey positionKey)
    {
        var clientJob = userDecks[new DeckKey(positionKey)].jobs[positionKey];
        userJobs[clientJob.userJob.id].keys.Remove(positionKey);
        // inDeck stays true while the job still holds any other position. For example, a job in
        // two slots keeps inDeck after one removal and clears it after the second.
        userJobs[clientJob.userJob.id].inDeck = userJobs[clientJob.userJob.id].keys.Count > 0;
        userDecks[new DeckKey(positionKey)].jobs.Remove(positionKey);
    }


    public static Dictionary<DeckKey, ClientDeck> UserDecks
    {
        get { return userDecks; }
    }

    public static ClientDeck GetDeck(DeckKey deckKey)
    {
        return userDecks[deckKey];
    }

    public static int GetWeaponCount(int rarity)
    {
        // Counts all cached weapons whose master rarity matches, whether they are in a deck or
        // not.
        return userWeapons.Where((v, i) => v.Value.userWeapon.weapon.rarity == rarity).Count();
    }

    public static List<ClientWeapon> GetInsideWeapons()
    {
        return userWeapons.Values.Where((v, i) =>
        {
            var inDeck = true;
            return v.inDeck == inDeck;
        }).ToList();
    }

    public static ClientWeapon GetOutsideWeapon(ClientWeapon selectedWeapon)
    {
        // Returns the out-of-deck weapon with the highest HpRate, excluding the selected one.
        // First() throws InvalidOperationException when no such weapon exists.
        var tmpWeapon =
            userWeapons.Values.Where((v, i) => { return !v.inDeck && v.userWeapon.id != selectedWeapon.userWeapon.id; })
                .OrderByDescending(n => n.HpRate).First();
        return tmpWeapon;
    }

    public static ClientJob GetCompatibleJob(PositionKey selectedKey, int weaponTypeId)
    {
        //適合度が高い && idが大きい && rarityが大きい
        var tmpJobs =
            userJobs.Values.Where((v, i) => { return !v.DuplicateInParty(selectedKey); }).ToList();
        // Each OrderByDescending re-sorts the whole sequence, and LINQ sorting is stable, so the
        // last call is the primary key. Weapon-type fit comes first, then rarity, then id as the
        // final tie-breaker. First() throws if every job is a duplicate in the party.
        return
            tmpJobs
                .OrderByDescending(n => n.userJob.id)
                .OrderByDescending(n => n.userJob.job.rarity)
                .OrderByDescending(n => n.GetWeaponType(weaponTypeId)).First();
    }

    public static int GetOutsideWeaponCount()
    {
        return userWeapons.Values.Where((v, i) => !v.inDeck).Count();
    }

    public static Dictionary<int, ClientWeapon> GetWeaponListSupplyNeeds()
    {
        return
            userWeapons.Where((v, i) => !v.Value.inDeck && v.Value.MpRate < 1.0f)
                .ToDictionary(m => m.Key, m => m.Value);
    }
}
