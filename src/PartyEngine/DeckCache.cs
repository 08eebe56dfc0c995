/*
 * Holds a working copy of the user's souls (UserJob), weapons and decks, and edits deck slots
 * addressed by 1-based deck sequence and slot position. Most edits end with Save, which stores the
 * data back on PartyScene's TopUI. Jobs live both in the flat user_jobs array and inside each
 * deck, so job edits update both. Both constructors point each deck entry's user_deck_sequences at
 * the flat entry's array. A weapon records one deck sequence and position, and 0 in both means it
 * is in no deck. The deck index is sequence minus one throughout, so decks must sit in sequence
 * order.
 */
using Nordatro;
using Model;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

namespace PartyEngine
{
    public class DeckCache
    {
        /// <summary>
        /// The parameterless constructor replaces this whole object, and the other constructor only
        /// fills its three arrays.
        /// </summary>
        UserDeckData _data = new UserDeckData();

        /// <summary>
        /// Copies the three array references from data, so the job and deck objects are shared with
        /// the caller and the sequence linking below changes them too.
        /// </summary>
        public DeckCache(UserDeckData data)
        {
            _data.user_jobs = data.user_jobs;
            _data.user_weapons = data.user_weapons;
            _data.user_decks = data.user_decks;

            // ToDictionary throws on duplicate job ids, and the lookup below throws
            // KeyNotFoundException if any deck holds a job id absent from the flat list.
            Dictionary<int, UserJob> _jobs = _data.user_jobs.ToDictionary(v => v.id, v => v);
            foreach (UserDeck _deck in _data.user_decks)
            {
                foreach (UserJob _job in _deck.user_jobs)
                {
                    // After this a deck entry and its flat entry share one sequence array; giving
                    // either entry a new array leaves the other on the old one.
                    _job.user_deck_sequences = _jobs[_job.id].user_deck_sequences;
                }
            }
        }

        /// <summary>
        /// Works directly on the object stored on the scene's TopUI, so edits show there even
        /// before Save reassigns it; the same sequence linking follows.
        /// </summary>
        public DeckCache()
        {
            _data = SingletonMonoBehaviour<PartyScene>.Instance.TopUI.DeckCache;

            Dictionary<int, UserJob> _jobs = _data.user_jobs.ToDictionary(v => v.id, v => v);
            foreach (UserDeck _deck in _data.user_decks)
            {
                foreach (UserJob _job in _deck.user_jobs)
                {
                    _job.user_deck_sequences = _jobs[_job.id].user_deck_sequences;
                }
            }
        }

        /// <summary>
        /// Logs the job names of deck sequence; a deck holding A and B prints ':A,B,'.
        /// </summary>
        public void DebugSouls(int sequence)
        {
            string _debug = ":";
            foreach (UserJob _job in _data.user_decks[sequence - 1].user_jobs)
            {
                _debug = _debug + _job.job.name + ",";
            }
            Debug.Log(_debug);
        }

        /// <summary>
        /// Returns the cached array itself, so changes to its jobs reach this cache.
        /// </summary>
        public UserJob[] GetSoulList()
        {
            return _data.user_jobs;
        }

        /// <summary>
        /// Every editing method except SetDeck ends here, either directly or through SetSoul or
        /// SetWeapon.
        /// </summary>
        public void Save()
        {
            SingletonMonoBehaviour<PartyScene>.Instance.TopUI.DeckCache = _data;
        }


        /// <summary>
        /// Logs id:position pairs of the deck's weapons, e.g. '7:1,9:2,'.
        /// </summary>
        public void DebugWeapons(int num)
        {
            string _debug = string.Empty;
            foreach (UserWeapon weapon in _data.user_decks[num - 1].user_weapons)
            {
                _debug = _debug + weapon.id + ":" + weapon.position + ",";
            }
            Debug.Log(_debug);
        }

        /// <summary>
        /// Sequence 1 is array index 0, and an out-of-range sequence throws.
        /// </summary>
        public UserDeck GetDeck(int seq)
        {
            return _data.user_decks[seq - 1];
        }

        /// <summary>
        /// Looks up by array index, not by the job's position field. A deck of 2 jobs returns null
        /// for position 3, while position 0 or less passes the check and throws on the index.
        /// </summary>
        public UserJob GetDeckSoul(int sequence, int position)
        {
            if (_data.user_decks[sequence - 1].user_jobs.Length > position - 1)
            {
                return _data.user_decks[sequence - 1].user_jobs[position - 1];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same index rule and null result as GetDeckSoul, applied to weapons.
        /// </summary>
        public UserWeapon GetDeckWeapon(int sequence, int position)
        {
            if (_data.user_decks[sequence - 1].user_weapons.Length > position - 1)
            {
                return _data.user_decks[sequence - 1].user_weapons[position - 1];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Places weapon in slot position of deck sequence and updates its flat-list entry. It
        /// frees the weapon it displaced unless that weapon is still in some deck. Slots are keyed
        /// by array index, so position p is element p-1, and a position past the end adds a new
        /// key.
        /// </summary>
        public void SetWeapon(UserWeapon weapon, int sequence, int position)
        {
            Dictionary<int, UserWeapon> _weapon = _data.user_decks[sequence - 1].user_weapons.Select((v, i) => new { i, v }).ToDictionary(k => k.i, k => k.v);
            UserWeapon _replaced = null;
            // Only a different weapon counts as displaced, so setting the same weapon again frees
            // nothing.
            if (_weapon.ContainsKey(position - 1) && _weapon[position - 1].id != weapon.id)
            {
                _replaced = _data.user_weapons.FirstOrDefault(v => v.id == _weapon[position - 1].id);
            }
            weapon.user_deck_sequence = sequence;
            weapon.position = position;
            _weapon[position - 1] = weapon;

            List<UserWeapon> _userWeapon = _data.user_weapons.ToList();
            // The flat entry may be a different object from weapon, so its sequence is set here;
            // First throws if the id is missing from the flat list.
            _userWeapon.Where(v => v.id == weapon.id).First().user_deck_sequence = sequence;
            _data.user_weapons = _userWeapon.ToArray();

            _data.user_decks[sequence - 1].user_weapons = _weapon.Values.ToArray();

            // The replaced weapon becomes free unless it still sits in a slot, as after a swap.
            if (_replaced != null && InDeck(_replaced) == null)
            {
                _replaced.position = 0;
                _replaced.user_deck_sequence = 0;
            }

            Save();
        }

        /// <summary>
        /// Puts job into slot position of deck sequence, adds the sequence to its list and strips
        /// that sequence from any job that held the slot. The slot map is keyed by each job's
        /// position field minus one, so two jobs with equal positions make ToDictionary throw.
        /// </summary>
        public void SetSoul(UserJob job, int sequence, int position)
        {
            Dictionary<int, UserJob> _userJob = _data.user_decks[sequence - 1].user_jobs.ToDictionary(v => v.position - 1, v => v);

            Dictionary<int, UserJob> _job = _data.user_jobs.ToDictionary(k => k.id, k => k);

            // Sequences stay unique and ascending: [3,1] with sequence 2 becomes [1,2,3].
            List<int> _jobSequences = job.user_deck_sequences.ToList();
            if (!_jobSequences.Contains(sequence)) _jobSequences.Add(sequence);
            job.user_deck_sequences = _jobSequences.OrderBy(v => v).ToArray(); 
            job.position = position;

            // The displaced job keeps its other decks' sequences. It is fetched from the flat list
            // by id, which throws if the id is absent there.
            if (_userJob.ContainsKey(position - 1))
            {
                UserJob _existsJob = _job[_userJob[position - 1].id];
                List<int> _existSequences = _existsJob.user_deck_sequences.ToList();
                _existSequences.Remove(sequence);
                _existsJob.user_deck_sequences = _existSequences.ToArray();
                _job[_existsJob.id] = new ClientJob(_existsJob).userJob;
            }

            _job[job.id] = new ClientJob(job).userJob;
            _userJob[position - 1] = new ClientJob(job).userJob;

            // A job new to the flat list is added by id, and one already there is replaced.
            _data.user_jobs = _job.Values.ToArray();
            _data.user_decks[sequence - 1].user_jobs = _userJob.Values.ToArray();

            Save();
        }

        /// <summary>
        /// Fills a soul slot with the best-matching job that is not already in this deck, scored
        /// against the weapon at the same slot index. It throws if that weapon slot is missing or
        /// if every job is already in the deck.
        /// </summary>
        public void SetFreeSoul(int sequence, int position)
        {
            UserWeapon _weapon = _data.user_decks[sequence - 1].user_weapons[position - 1];

            List<int> excludeSequence =
                _data.user_jobs.Select(v => v.id).Except(_data.user_decks[sequence - 1].user_jobs.Select(v => v.id)).ToList<int>();

            // The score is the rank of the job's best ability for the weapon's element plus the
            // rank of its best ability for the weapon type. A job scoring 3+2=5 wins over one
            // scoring 4+0=4.
            UserJob _job =
                _data.user_jobs.ToDictionary(v => v.id, v => v).Where(v => excludeSequence.Contains(v.Value.id)).
                OrderByDescending(v => v.Value.GetBestElementAbility(_weapon.weapon.element_id).ability_rank.rank + v.Value.GetBestWeaponTypeAbility(_weapon.weapon.weapon_type_id).ability_rank.rank).
                ToDictionary(v => v.Key, v => v.Value).
                Values.First();

            SetSoul(_job, sequence, position);
        }

        /// <summary>
        /// Takes job out of deck sequence and drops that sequence from its flat entry, whose
        /// position becomes 0 even if other decks still hold it. Each step is skipped when the job
        /// id is absent from that list.
        /// </summary>
        public void RemoveDeckJob(UserJob job, int sequence)
        {
            Dictionary<int, UserJob> _deck = _data.user_decks[sequence - 1].user_jobs.ToDictionary(k => k.id, k => k);
            Dictionary<int, UserJob> _jobs = _data.user_jobs.ToDictionary(k => k.id, k => k);

            if (_deck.ContainsKey(job.id))
            {
                List<int> sequences = _deck[job.id].user_deck_sequences.OrderBy(v => v).ToList();
                sequences.Remove(sequence);

                UserJob _dupJob = new ClientJob(job).userJob;
                _dupJob.user_deck_sequences = sequences.ToArray();
                _deck[job.id] = _dupJob;

                // The deck array is rebuilt without this id, and the other jobs keep their
                // positions.
                _data.user_decks[sequence - 1].user_jobs = _deck.Values.Where(v => v.id != job.id).ToArray();
            }

            if (_jobs.ContainsKey(job.id))
            {
                List<int> sequences = _jobs[job.id].user_deck_sequences.OrderBy(v => v).ToList();
                sequences.Remove(sequence);

                _jobs[job.id].position = 0;
                _jobs[job.id].user_deck_sequences = sequences.ToArray();
                _data.user_jobs = _jobs.Values.ToArray();
            }

            Save();
        }

        /// <summary>
        /// Swaps the position fields of the jobs at array indexes position1-1 and position2-1, then
        /// re-sorts the deck by position. With A, B and C at 1, 2 and 3, swapping positions 1 and 3
        /// gives A position 3 and C position 1, and the deck reads C, B, A.
        /// </summary>
        public void ChangeSoulPosition(int sequence, int position1, int position2)
        {
            UserJob _dupSource = new ClientJob(_data.user_decks[sequence - 1].user_jobs[position1 - 1]).userJob;
            UserJob _dupTarget = new ClientJob(_data.user_decks[sequence - 1].user_jobs[position2 - 1]).userJob;

            Dictionary<int, UserJob> _jobs = new Dictionary<int, UserJob>();
            _jobs = _data.user_decks[sequence - 1].user_jobs.ToDictionary(v => v.id, v => v);
            _jobs[_dupSource.id].position = position2;
            _jobs[_dupTarget.id].position = position1;
            _data.user_decks[sequence - 1].user_jobs = _jobs.Values.OrderBy(v => v.position).ToArray();

            Dictionary<int, UserJob> _allJobs = new Dictionary<int, UserJob>();
            _allJobs = _data.user_jobs.ToDictionary(v => v.id, v => v);
            // Flat entries get the same positions; KeyNotFoundException follows if either job is
            // missing there.
            _allJobs[_dupSource.id].position = position2;
            _allJobs[_dupTarget.id].position = position1;
            _data.user_jobs = _allJobs.Values.ToArray();

            Save();
        }

        /// <summary>
        /// Takes weapon out of deck sequence by id and marks its flat entry free with sequence and
        /// position 0. The deck's other weapons keep their positions.
        /// </summary>
        public void RemoveDeckWeapon(UserWeapon weapon, int sequence, int position)
        {
            Dictionary<int, UserWeapon> _deck = _data.user_decks[sequence - 1].user_weapons.ToDictionary(k => k.id, k => k);
            Dictionary<int, UserWeapon> _weapons = _data.user_weapons.ToDictionary(k => k.id, k => k);
            IEnumerable<UserWeapon> _weapon = _weapons.Values.Where(v => v.id == weapon.id);

            // An empty deck is left untouched.
            if (_deck.Count() > 0)
            {
                _data.user_decks[sequence - 1].user_weapons = _deck.Values.Where(v => v.id != weapon.id).ToArray();
            }

            if (_weapon.Count() > 0)
            {
                _weapon.First().position = 0;
                _weapon.First().user_deck_sequence = 0;
            }

            Save();
        }

        /// <summary>
        /// Chooses the free weapon (sequence 0) with the highest id, e.g. 9 over 4, and places it
        /// through SetWeapon; First throws when no weapon is free.
        /// </summary>
        public void SetFreeWeapon(int sequence, int position)
        {
            UserWeapon _weapon = _data.user_weapons.Where(v => v.user_deck_sequence == 0).OrderByDescending(n => n.id).First();
            _weapon.user_deck_sequence = sequence;
            SetWeapon(_weapon, sequence, position);
        }

        /// <summary>
        /// Replaces the deck that has the same sequence and re-sorts by sequence to keep index
        /// equal to sequence minus one. It throws if no such deck exists and does not call Save.
        /// </summary>
        public void SetDeck(UserDeck deck)
        {
            List<UserDeck> _decks = new List<UserDeck>(_data.user_decks);
            _decks.Remove(_decks.Where(v => v.sequence == deck.sequence).First());
            _decks.Add(deck);
            _data.user_decks = _decks.OrderBy(n => n.sequence).ToArray();
        }

        /// <summary>
        /// Returns the first deck whose weapons include this id, or null. SetWeapon calls it after
        /// rebuilding the slot, so a weapon that still sits in another slot counts as in a deck.
        /// </summary>
        public UserDeck InDeck(UserWeapon weapon)
        {
            foreach (UserDeck _deck in _data.user_decks)
            {
                if (_deck.user_weapons.Where(v => v.id == weapon.id).Count() > 0)
                {
                    return _deck;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the job's position field in that deck, or 0 when the deck does not hold it.
        /// </summary>
        public int GetPosition(int sequence, UserJob job)
        {
            IEnumerable<UserJob> _job = _data.user_decks[sequence - 1].user_jobs.Where(v => v.id == job.id);

            if (_job.Count() > 0)
            {
                return _job.First().position;
            }

            return 0;
        }

        /// <summary>
        /// Closes the gap at key.position in deck key.deckSequence by moving later weapons and jobs
        /// down one slot, in both the deck and the flat entries. Only positions 2 and 3 move. With
        /// key.position 1, position 2 becomes 1 and 3 becomes 2; with 2, only 3 becomes 2; with 3,
        /// nothing moves.
        /// </summary>
        public void RebuildDeck(Menu.PositionKey key)
        {
            foreach (UserWeapon weapon in _data.user_decks[key.deckSequence - 1].user_weapons)
            {
                switch (weapon.position)
                {
                    case 1:
                        break;
                    case 2:
                        if (key.position == 1)
                        {
                            weapon.position = 1;
                            // First throws if the weapon id is missing from the flat list.
                            _data.user_weapons.Where(v => v.id == weapon.id).First().position = 1;
                        }
                        break;
                    case 3:
                        if (key.position == 1 || key.position == 2)
                        {
                            weapon.position = 2;
                            _data.user_weapons.Where(v => v.id == weapon.id).First().position = 2;
                        }
                        break;
                }
            }

            foreach (UserJob job in _data.user_decks[key.deckSequence - 1].user_jobs)
            {
                switch (job.position)
                {
                    case 1:
                        break;
                    case 2:
                        if (key.position == 1)
                        {
                            job.position = 1;
                            _data.user_jobs.Where(v => v.id == job.id).First().position = 1;
                        }
                        break;
                    case 3:
                        if (key.position == 1 || key.position == 2)
                        {
                            job.position = 2;
                            _data.user_jobs.Where(v => v.id == job.id).First().position = 2;
                        }
                        break;
                }
            }

            Save();
        }
    }
}
