/*
 * Caches retained textures by key and counts how many times each key was loaded, so that matching
 * release calls free them in step. Every public method first writes the shared _key field through
 * a Set...Key helper, which picks a WeaponLoader.Type from the method and the damage flag. That
 * key is then used against two dictionaries: textures holds the loaded object and counters holds
 * the load count. Loads call WeaponLoader.LoadRetainMakenTexture only on a miss or when overlap is
 * set. Releases call Release and drop the entry when its count reaches zero, and AllRelease
 * empties everything.
 */
using Asset;
using System.Collections.Generic;
using UnityEngine;

namespace Nordatro
{
    public class GirlsTexture
    {
        /// <summary>
        /// This scratch key is overwritten at the start of every public call and read by the
        /// counter helpers, so those helpers always act on the key of the call in progress.
        /// </summary>
        private WeaponLoader.Key _key;
        private Dictionary<WeaponLoader.Key, IMakenTexture> textures = new Dictionary<WeaponLoader.Key, IMakenTexture>();
        private Dictionary<WeaponLoader.Key, int> counters = new Dictionary<WeaponLoader.Key, int>();

        private int Counter
        {
            get
            {
                // A key with no entry counts as zero.
                return counters.ContainsKey(this._key) ? counters[this._key] : 0;
            }
        }

        private int CounterIncrement()
        {
            if (!this.counters.ContainsKey(this._key))
            {
                // The first load of a key starts its count at 1. The counters entry remains
                // afterwards, even when decrements bring it back to 0.
                this.counters[this._key] = 1;
            }
            else
            {
                this.counters[this._key]++;
            }
            return this.Counter;
        }

        private int CounterDecrement()
        {
            if (this.counters.ContainsKey(this._key))
            {
                // The count floors at 0, so extra releases never make it negative. An absent key
                // leaves counters unchanged and returns 0.
                this.counters[this._key] = Mathf.Max(0, this.counters[this._key] - 1);
            }
            return this.Counter;
        }

        public RMakenTexture LoadCard(int id, bool async, bool overlap = false)
        {
            this.SetCardKey(id);
            // Worked case: the first LoadCard(5, ...) loads and counts 1. A repeat without overlap
            // returns the cached object and keeps 1. A repeat with overlap loads again, replaces
            // the stored object and counts 2.
            if (overlap || !this.textures.ContainsKey(this._key))
            {
                this.textures[this._key] = WeaponLoader.LoadRetainMakenTexture(this._key, async);
                this.CounterIncrement();
            }
            return this.textures[this._key];
        }

        public RMakenTexture GetCard(int id)
        {
            this.SetCardKey(id);
            // This is a lookup only. It returns null when the key was never loaded or was fully
            // released, and it never loads or counts.
            return this.textures.ContainsKey(this._key) ? this.textures[this._key] : null;
        }

        public void ReleaseCard(int id)
        {
            this.SetCardKey(id);
            if (this.textures.ContainsKey(this._key))
            {
                this.textures[this._key].Release();
                // Continuing the example: after two loads, the first ReleaseCard leaves count 1
                // and keeps the entry. The second reaches 0 and removes it, and a third finds no
                // entry and does nothing.
                if (0 == this.CounterDecrement())
                {
                    this.textures.Remove(this._key);
                }
            }
        }

        private void SetCardKey(int id)
        {
            // Card keys take no damage flag, so there is one cached entry per id.
            this._key.type = WeaponLoader.Type.Card;
            this._key.id = id;
        }

        public RMakenTexture LoadStand(int id, bool damage, bool async, bool overlap = false)
        {
            this.SetStandKey(id, damage);
            // This follows the same count-and-cache path as LoadCard. The damage flag selects a
            // separate key, so the normal and damage variants of one id are cached and counted
            // independently.
            if (overlap || !this.textures.ContainsKey(this._key))
            {
                this.textures[this._key] = WeaponLoader.LoadRetainMakenTexture(this._key, async);
                this.CounterIncrement();
            }
            return this.textures[this._key];
        }

        public RMakenTexture GetStand(int id, bool damage)
        {
            this.SetStandKey(id, damage);
            // It must be called with the same damage flag used for the load, or it looks up the
            // other variant's entry.
            return this.textures.ContainsKey(this._key) ? this.textures[this._key] : null;
        }

        public void ReleaseStand(int id, bool damage)
        {
            this.SetStandKey(id, damage);
            if (this.textures.ContainsKey(this._key))
            {
                this.textures[this._key].Release();
                // Release is called on the stored object once per call, before the count check,
                // matching one earlier load.
                if (0 == this.CounterDecrement())
                {
                    this.textures.Remove(this._key);
                }
            }
        }

        private void SetStandKey(int id, bool damage)
        {
            this._key.type = (!damage) ? WeaponLoader.Type.StandLL : WeaponLoader.Type.DamageLL;
            this._key.id = id;
        }

        public RMakenTexture LoadFace(int id, bool damage, bool async, bool overlap = false)
        {
            this.SetFaceKey(id, damage);
            // async is passed unchanged to WeaponLoader.LoadRetainMakenTexture, and the entry is
            // stored and counted as soon as that call returns.
            if (overlap || !this.textures.ContainsKey(this._key))
            {
                this.textures[this._key] = WeaponLoader.LoadRetainMakenTexture(this._key, async);
                this.CounterIncrement();
            }
            return this.textures[this._key];
        }

        public RMakenTexture GetFace(int id, bool damage)
        {
            this.SetFaceKey(id, damage);
            return this.textures.ContainsKey(this._key) ? this.textures[this._key] : null;
        }

        public void ReleaseFace(int id, bool damage)
        {
            this.SetFaceKey(id, damage);
            // With no stored entry, this call neither releases nor changes any count, so it has no
            // effect.
            if (this.textures.ContainsKey(this._key))
            {
                this.textures[this._key].Release();
                if (0 == this.CounterDecrement())
                {
                    this.textures.Remove(this._key);
                }
            }
        }

        private void SetFaceKey(int id, bool damage)
        {
            // Each Set...Key helper writes both type and id, so no value from the previous call
            // carries into the key. This one chooses StandM or DamageM.
            this._key.type = (!damage) ? WeaponLoader.Type.StandM : WeaponLoader.Type.DamageM;
            this._key.id = id;
        }

        public RMakenTexture LoadFaceInfo(int id, bool damage, bool async, bool overlap = false)
        {
            this.SetFaceInfoKey(id, damage);
            if (overlap || !this.textures.ContainsKey(this._key))
            {
                this.textures[this._key] = WeaponLoader.LoadRetainMakenTexture(this._key, async);
                this.CounterIncrement();
            }
            return this.textures[this._key];
        }

        public RMakenTexture GetFaceInfo(int id, bool damage)
        {
            this.SetFaceInfoKey(id, damage);
            return this.textures.ContainsKey(this._key) ? this.textures[this._key] : null;
        }

        public void ReleaseFaceInfo(int id, bool damage)
        {
            this.SetFaceInfoKey(id, damage);
            if (this.textures.ContainsKey(this._key))
            {
                this.textures[this._key].Release();
                if (0 == this.CounterDecrement())
                {
                    this.textures.Remove(this._key);
                }
            }
        }

        private void SetFaceInfoKey(int id, bool damage)
        {
            // The info variants use the ...1 types: StandM1 or DamageM1 here, and StandS1 or
            // DamageS1 for icon info.
            this._key.type = (!damage) ? WeaponLoader.Type.StandM1 : WeaponLoader.Type.DamageM1;
            this._key.id = id;
        }

        public RMakenTexture LoadIcon(int id, bool damage, bool async, bool overlap = false)
        {
            this.SetIconKey(id, damage);
            // Icon loads follow the same path. With overlap left false, repeated icon loads for
            // one id still need only one ReleaseIcon.
            if (overlap || !this.textures.ContainsKey(this._key))
            {
                this.textures[this._key] = WeaponLoader.LoadRetainMakenTexture(this._key, async);
                this.CounterIncrement();
            }
            return this.textures[this._key];
        }

        public RMakenTexture GetIcon(int id, bool damage)
        {
            this.SetIconKey(id, damage);
            return this.textures.ContainsKey(this._key) ? this.textures[this._key] : null;
        }

        public void ReleaseIcon(int id, bool damage)
        {
            this.SetIconKey(id, damage);
            if (this.textures.ContainsKey(this._key))
            {
                this.textures[this._key].Release();
                if (0 == this.CounterDecrement())
                {
                    this.textures.Remove(this._key);
                }
            }
        }

        private void SetIconKey(int id, bool damage)
        {
            this._key.type = (!damage) ? WeaponLoader.Type.StandS : WeaponLoader.Type.DamageS;
            this._key.id = id;
        }

        public RMakenTexture LoadIconInfo(int id, bool damage, bool async, bool overlap = false)
        {
            this.SetIconInfoKey(id, damage);
            if (overlap || !this.textures.ContainsKey(this._key))
            {
                this.textures[this._key] = WeaponLoader.LoadRetainMakenTexture(this._key, async);
                this.CounterIncrement();
            }
            return this.textures[this._key];
        }

        public RMakenTexture GetIconInfo(int id, bool damage)
        {
            this.SetIconInfoKey(id, damage);
            return this.textures.ContainsKey(this._key) ? this.textures[this._key] : null;
        }

        public void ReleaseIconInfo(int id, bool damage)
        {
            this.SetIconInfoKey(id, damage);
            // The entry is removed only from textures; its zero count stays in counters until
            // AllRelease.
            if (this.textures.ContainsKey(this._key))
            {
                this.textures[this._key].Release();
                if (0 == this.CounterDecrement())
                {
                    this.textures.Remove(this._key);
                }
            }
        }

        private void SetIconInfoKey(int id, bool damage)
        {
            this._key.type = (!damage) ? WeaponLoader.Type.StandS1 : WeaponLoader.Type.DamageS1;
            this._key.id = id;
        }

        public RMakenTexture LoadBattle(int id, bool damage, bool async, bool overlap = false)
        {
            // Battle images select StandSB or DamageSB through SetBattleKey and are otherwise
            // handled like the other kinds.
            this.SetBattleKey(id, damage);
            if (overlap || !this.textures.ContainsKey(this._key))
            {
                this.textures[this._key] = WeaponLoader.LoadRetainMakenTexture(this._key, async);
                this.CounterIncrement();
            }
            return this.textures[this._key];
        }

        public RMakenTexture GetBattle(int id, bool damage)
        {
            this.SetBattleKey(id, damage);
            return this.textures.ContainsKey(this._key) ? this.textures[this._key] : null;
        }

        public void ReleaseBattle(int id, bool damage)
        {
            this.SetBattleKey(id, damage);
            if (this.textures.ContainsKey(this._key))
            {
                this.textures[this._key].Release();
                if (0 == this.CounterDecrement())
                {
                    this.textures.Remove(this._key);
                }
            }
        }

        private void SetBattleKey(int id, bool damage)
        {
            this._key.type = (!damage) ? WeaponLoader.Type.StandSB : WeaponLoader.Type.DamageSB;
            this._key.id = id;
        }

        public RMakenTexture LoadAtlas(int id, bool async, bool overlap = false)
        {
            // Atlas loads, like card loads, take no damage flag and always use SMAtlas.
            this.SetAtlasKey(id);
            if (overlap || !this.textures.ContainsKey(this._key))
            {
                this.textures[this._key] = WeaponLoader.LoadRetainMakenTexture(this._key, async);
                this.CounterIncrement();
            }
            return this.textures[this._key];
        }

        public RMakenTexture GetAtlas(int id)
        {
            this.SetAtlasKey(id);
            return this.textures.ContainsKey(this._key) ? this.textures[this._key] : null;
        }

        public void ReleaseAtlas(int id)
        {
            this.SetAtlasKey(id);
            if (this.textures.ContainsKey(this._key))
            {
                this.textures[this._key].Release();
                if (0 == this.CounterDecrement())
                {
                    this.textures.Remove(this._key);
                }
            }
        }

        private void SetAtlasKey(int id)
        {
            this._key.type = WeaponLoader.Type.SMAtlas;
            this._key.id = id;
        }

        public void AllRelease()
        {
            // For each cached key, Release is called as many times as its count. An entry loaded
            // three times with overlap therefore gets three Release calls on its stored object.
            using (Dictionary<WeaponLoader.Key, IMakenTexture>.Enumerator enumerator = this.textures.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // _key is pointed at the current entry so that the Counter property and
                    // CounterDecrement act on it.
                    this._key = enumerator.Current.Key;
                    // Changing counter values while enumerating textures is allowed because
                    // counters is a separate dictionary.
                    while (0 < this.Counter)
                    {
                        enumerator.Current.Value.Release();
                        this.CounterDecrement();
                    }
                }
            }
            // Both dictionaries are emptied afterwards, so later Get calls return null and later
            // loads start again at count 1.
            this.counters.Clear();
            this.textures.Clear();
        }
    }
}
