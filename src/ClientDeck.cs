/*
 * Holds one deck's weapon and job slots keyed by PositionKey. It is built either from the shared
 * DeckManager pools or, for a non-standard deck, from the raw arrays inside UserDeck. The pool
 * form fills the weapons and jobs dictionaries, and it supports slot edits and Rebuild, which
 * closes gaps. The raw form only sets userWeapons and userJobs, so only the position-based id
 * lookups work on it.
 */
using UnityEngine;
using System.Collections.Generic;
using Entity;
using Model;
using System.Linq;
using Menu;

public class ClientDeck
{

    public int deckSequence;
    public int deckType;
    public UserDeck deck;
    public static ClientJob mainJob;
    public ClientJob job;
    public Dictionary<PositionKey, ClientJob> jobs;
    public Dictionary<PositionKey, ClientWeapon> weapons;
    public UserWeapon[] userWeapons;
    public UserJob[] userJobs;


    /// <summary>
    /// Marks each listed pool weapon and job as in a deck and stores the pool's own object under a
    /// key built from this deck's type, sequence and the entry's position. A weapon's single key is
    /// overwritten, whereas a job gets the key added to its key collection.
    /// </summary>
    public ClientDeck(UserDeck deck, UserJob[] jobs, UserWeapon[] weapons)
    {
        this.weapons = new Dictionary<PositionKey, ClientWeapon>();
        this.jobs = new Dictionary<PositionKey, ClientJob>() ;
        this.deck = deck;
        deckSequence = deck.sequence;
        deckType = deck.deck_type;
        
        foreach (var w in weapons.Select((v, i) => new { v, i }))
        {
            var key = new PositionKey(deck.deck_type, deck.sequence, w.v.position);
            DeckManager.userWeapons[w.v.id].inDeck = true;
            DeckManager.userWeapons[w.v.id].key = key;
            this.weapons[key] = DeckManager.userWeapons[w.v.id];
        }

        foreach (var j in jobs.Select((v, i) => new { v, i }))
        {
            var key = new PositionKey(deck.deck_type, deck.sequence, j.v.position);
            var job = DeckManager.userJobs[j.v.id];
            job.inDeck = true;
            job.AddKey(new PositionKey(deck.deck_type, deck.sequence, j.v.position));
            this.jobs[key] = DeckManager.userJobs[j.v.id];
        }
    }

    //
    // 正規のデッキでないデッキ情報
    //
    public ClientDeck(UserDeck deck)
    {
        userWeapons = deck.user_weapons;
        userJobs = deck.user_jobs;
        this.deck = deck;
        deckSequence = deck.sequence;
        deckType = deck.deck_type;
    }

    /// <summary>
    /// True when no weapon reports IsHunt, including when the deck has no weapons.
    /// </summary>
    public bool NotHunting
    {
        get
        {
            return weapons.All(v => !v.Value.IsHunt);
        }
    }

    public void SetJob(ClientJob job, PositionKey positionKey)
    {
        jobs[positionKey] = job;
    }

    public void SetWeapon(ClientWeapon weapon, PositionKey key)
    {
        weapons[key] = weapon;
    }

    /// <summary>
    /// Returns 0 when the slot is empty.
    /// </summary>
    public int GetUserWeaponId(PositionKey key)
    {
        if (weapons.ContainsKey(key))
        {
            return weapons[key].userWeapon.id;
        }
        return 0;
    }

    /// <summary>
    /// Uses the raw userWeapons array and returns the id of the first entry at that position, or 0
    /// when none matches.
    /// </summary>
    public int GetUserWeaponId(int position)
    {
        var w = userWeapons.Where(v => v.position == position);
        if (w.Count() > 0)
        {
            return w.First().id;
        }
        return 0;
    }

    public int GetUserJobId(int position)
    {
        var w = userJobs.Where(v => v.position == position);
        if (w.Count() > 0)
        {
            return w.First().id;
        }
        return 0;
    }

    public int GetUserWeaponMature(PositionKey key)
    {
        if (weapons.ContainsKey(key))
        {
            return weapons[key].userWeapon.mature;
        }
        return 0;
    }

    public int GetUserJobId(PositionKey key)
    {
        if (jobs.ContainsKey(key))
        {
            return jobs[key].userJob.id;
        }
        return 0;
    }

    /// <summary>
    /// Builds a fresh list of occupied weapon keys, sorted by position, on every read.
    /// </summary>
    List<PositionKey> Positions
    {
        get
        {
            var list = new List<PositionKey>();
            foreach (var key in weapons.Keys)
            {
                list.Add(key);
            }
            return list.OrderBy(n => n.position).ToList();
        }
    }

    /// <summary>
    /// Moves each occupied slot down by one when the slot before it is free. Slots are visited in
    /// ascending order, and each vacancy check sees keys already moved. Jobs must hold the same
    /// keys as weapons or the job lookup fails. Example: positions 1,3,4 become 1,2,3, since 3
    /// moves to 2 and 3 is then free for 4. Positions 1,4 only become 1,3, because each slot moves
    /// at most one step.
    /// </summary>
    public void Rebuild()
    {
        foreach (var k in Positions)
        {
            if (k.position == 1) continue;

            var w = weapons[k];
            var j = jobs[k];

            var checkKey = new PositionKey(k.deckType, k.deckSequence, k.position - 1);

            if (!Positions.Contains(checkKey))
            {
                var key = new PositionKey(k.deckType, k.deckSequence, k.position - 1);

                w.key = key;
                j.keys.Remove(k);
                j.AddKey(key);

                weapons.Remove(k);
                jobs.Remove(k);

                weapons[key] = w;
                jobs[key] = j;
            }
        }
    }

    public int WeaponCount
    {
        get
        {
            return weapons.Count;
        }
    }
}
