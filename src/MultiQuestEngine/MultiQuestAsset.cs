/*
 * Caches textures for the multi quest screens. Loader coroutines open asset bundles and copy named
 * textures either into dictionaries keyed by texture or weapon id, or into two single-slot
 * KeyTexture holders; the getters return the cached texture or null. Each dictionary keeps the
 * first texture stored for an id and skips it on later loads. A single-slot holder unloads its
 * texture and loads again only when a different id is requested. Loaders must run to completion
 * before the getters return anything. Clear unloads every cached texture and empties all stores.
 */
using AssetLoad;
using Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MultiQuestEngine
{
    /// <summary>
    /// マルチクエストアセットクラス.
    /// </summary>
    public class MultiQuestAsset
    {
        /// <summary>エリアバナー.</summary>
        private Dictionary<int, Texture2D> areaBanner = new Dictionary<int, Texture2D>();

        /// <summary>アドベントバナー.</summary>
        private Dictionary<int, Texture2D> adventBanner = new Dictionary<int, Texture2D>();

        /// <summary>パートナー戦闘画像.</summary>
        private Dictionary<int, Texture2D> partnerBattle = new Dictionary<int, Texture2D>();

        /// <summary>エロスタンド獲得演出用.</summary>
        private Dictionary<int, Texture2D> weaponStandSB = new Dictionary<int, Texture2D>();

        /// <summary>エロスタンドダメージ用.</summary>
        private Dictionary<int, Texture2D> weaponDamageSB = new Dictionary<int, Texture2D>();

        /// <summary>ダンジョン背景.</summary>
        private KeyTexture dungeonBG = new KeyTexture();

        /// <summary>エリアの確認部分.</summary>
        private KeyTexture areaUnlock = new KeyTexture();

        /// <summary>パートナー戦闘画像取得.</summary>
        public Texture2D PartnerBattle(int id)
        {
            // TryGetValue sets the out value to null for an unknown id, so this getter and the
            // others like it return null rather than throwing.
            Texture2D texture = null;
            partnerBattle.TryGetValue(id, out texture);
            return texture;
        }

        /// <summary>エロスタンド獲得演出用.</summary>
        public Texture2D WeaponStandSB(int id)
        {
            Texture2D texture = null;
            weaponStandSB.TryGetValue(id, out texture);
            return texture;
        }

        /// <summary>エロスタンドダメージ用.</summary>
        public Texture2D WeaponDamageSB(int id)
        {
            Texture2D texture = null;
            weaponDamageSB.TryGetValue(id, out texture);
            return texture;
        }

        /// <summary>
        /// The result is null until LoadDungeonBG has completed, and again after Clear.
        /// </summary>
        public Texture2D DungeonBG()
        {
            return this.dungeonBG.texture;
        }

        /// <summary>エリアバナー.</summary>
        public Texture2D AreaBanner(int id)
        {
            Texture2D texture = null;
            areaBanner.TryGetValue(id, out texture);
            return texture;
        }

        /// <summary>デッキアセットの読み込み.</summary>
        /// <param name="userDecks">UserDeck[]</param>
        public IEnumerator LoadDeckAsset(UserDeck[] userDecks)
        {
            // These per-call bundle caches mean a partner or weapon that appears in several decks
            // or slots opens its bundle only once in this call. They are local, so a later call
            // reopens the bundles.
            Dictionary<int, PartnerParts> partnerCash = new Dictionary<int, PartnerParts>();
            Dictionary<int, WeaponParts> weaponCash = new Dictionary<int, WeaponParts>();

            foreach (UserDeck userDeck in userDecks)
            {
                int partnerCount = userDeck.user_partners.Length;
                int weaponCount = userDeck.user_weapons.Length;

                // Both arrays are walked in step up to the longer length, and each index is
                // checked against its own count. With 3 partners and 5 weapons, i runs from 0 to 4
                // and partners are read only for 0 to 2.
                int max = Mathf.Max(partnerCount, weaponCount);
                for (int i = 0; i < max; ++i)
                {
                    if (i < partnerCount)
                    {
                        int id = userDeck.user_partners[i].partner.texture_id;
                        PartnerParts parts;
                        if (partnerCash.TryGetValue(id, out parts) == false)
                        {
                            parts = new PartnerParts(id);
                            partnerCash.Add(id, parts);
                            var iter = parts.LoadBundle();
                            while (iter.MoveNext()) yield return null;
                        }

                        // The texture is keyed by texture id, so an id already loaded by an
                        // earlier call keeps its first texture and is not read again.
                        if (partnerBattle.ContainsKey(id) == false)
                        {
                            // パートナーの画像に設定する.
                            partnerBattle.Add(id, parts.LoadTexture("battle"));
                        }
                    }

                    if (i < weaponCount)
                    {
                        int id = userDeck.user_weapons[i].weapon_id;
                        WeaponParts parts;
                        if (weaponCash.TryGetValue(id, out parts) == false)
                        {
                            parts = new WeaponParts(id);
                            weaponCash.Add(id, parts);
                            var iter = parts.LoadBundle();
                            while (iter.MoveNext()) yield return null;
                        }

                        // The weapon's break state picks the damage texture or the stand texture.
                        // They live in separate dictionaries, so a weapon id seen in both states
                        // ends up with one of each.
                        if (userDeck.user_weapons[i].IsBreak())
                        {
                            if (weaponDamageSB.ContainsKey(id) == false)
                            {
                                weaponDamageSB.Add(id, parts.LoadTexture("damage_battle"));
                            }
                        }
                        else
                        {
                            if (weaponStandSB.ContainsKey(id) == false)
                            {
                                weaponStandSB.Add(id, parts.LoadTexture("stand_battle"));
                            }
                        }
                    }
                }
            }

            // Each bundle opened above is disposed once, after every deck has been read and its
            // textures taken.
            foreach (KeyValuePair<int, PartnerParts> cash in partnerCash)
            {
                cash.Value.Dispose();
            }

            foreach (KeyValuePair<int, WeaponParts> cash in weaponCash)
            {
                cash.Value.Dispose();
            }
        }

        public IEnumerator LoadEventArea(UserArea[] userAreas)
        {
            foreach (UserArea userArea in userAreas)
            {
                int id = userArea.area.texture_id;
                // Skipping cached ids avoids reloading banners from earlier calls as well as
                // duplicates within this array.
                if (areaBanner.ContainsKey(id))
                {
                    continue;
                }

                // The using block disposes the bundle as soon as its banner texture has been
                // taken.
                using (EventAreaParts asset = new EventAreaParts(id))
                {
                    IEnumerator iter = asset.LoadBundle();
                    while (iter.MoveNext()) yield return null;
                    this.areaBanner.Add(id, asset.LoadTexture("banner"));
                }
            }
        }

        public IEnumerator LoadAdventSchedule(AdventSchedule[] adventSchedules)
        {
            foreach (AdventSchedule adventSchedule in adventSchedules)
            {
                int id = adventSchedule.banner_texture_id;
                if (adventBanner.ContainsKey(id))
                {
                    continue;
                }

                using (EventAdventParts asset = new EventAdventParts(id))
                {
                    IEnumerator iter = asset.LoadBundle();
                    while (iter.MoveNext()) yield return null;
                    this.adventBanner.Add(id, asset.LoadTexture("banner"));
                }
            }
        }

        /// <summary>アドベントバナー.</summary>
        public Texture2D AdventBanner(int id)
        {
            // This behaves the same as the TryGetValue getters: an unknown id gives null.
            return this.adventBanner.ContainsKey(id) ? this.adventBanner[id] : null;
        }

        public IEnumerator LoadUnlockConfirm(int id)
        {
            // The load is skipped when a texture is already held for the same id. Otherwise the
            // old texture is unloaded before the new bundle is read, so the slot only ever holds
            // one texture.
            if (areaUnlock.texture == null || areaUnlock.id != id)
            {
                if (areaUnlock.texture != null)
                {
                    Unloader.Texture(areaUnlock.texture);
                }

                using (EventAreaParts asset = new EventAreaParts(id))
                {
                    IEnumerator iter = asset.LoadBundle();
                    while (iter.MoveNext()) yield return null;
                    // The id is stored together with the texture so that the next call can tell
                    // whether a reload is needed.
                    areaUnlock.id = id;
                    this.areaUnlock.texture = asset.LoadTexture("confirm");
                }
            }
        }

        public Texture2D AreaUnlock()
        {
            return areaUnlock.texture;
        }

        public IEnumerator LoadDungeonBG(int id)
        {
            // This uses the same single-slot rule as LoadUnlockConfirm, applied to the quest
            // background taken from BackgroundParts.
            if (dungeonBG.texture == null || dungeonBG.id != id)
            {
                if (dungeonBG.texture != null)
                {
                    Unloader.Texture(dungeonBG.texture);
                }

                using (BackgroundParts parts = new BackgroundParts(id))
                {
                    IEnumerator iter = parts.LoadBundle();
                    while (iter.MoveNext()) yield return null;
                    dungeonBG.id = id;
                    dungeonBG.texture = parts.LoadTexture("quest");
                }
            }
        }

        /// <summary>
        /// Every texture is unloaded before the stores are emptied, and the holders are reset so
        /// their next load runs again.
        /// </summary>
        public void Clear()
        {
            foreach (KeyValuePair<int, Texture2D> texture in areaBanner)
            {
                Unloader.Texture(texture.Value);
            }

            foreach (KeyValuePair<int, Texture2D> texture in adventBanner)
            {
                Unloader.Texture(texture.Value);
            }

            foreach (KeyValuePair<int, Texture2D> texture in partnerBattle)
            {
                Unloader.Texture(texture.Value);
            }

            foreach (KeyValuePair<int, Texture2D> texture in weaponStandSB)
            {
                AssetLoad.Unloader.Texture(texture.Value);
            }

            foreach (KeyValuePair<int, Texture2D> texture in weaponDamageSB)
            {
                AssetLoad.Unloader.Texture(texture.Value);
            }

            // The holders may be empty, so their textures are checked for null, while dictionary
            // values are passed on unchecked.
            if (this.dungeonBG.texture != null)
            {
                AssetLoad.Unloader.Texture(this.dungeonBG.texture);
            }

            if (areaUnlock.texture != null)
            {
                Unloader.Texture(areaUnlock.texture);
            }

            areaBanner.Clear();
            adventBanner.Clear();
            partnerBattle.Clear();
            weaponStandSB.Clear();
            weaponDamageSB.Clear();
            this.dungeonBG.Clear();
            areaUnlock.Clear();
        }

        /// <summary>
        /// Pairs a single texture with the id it was loaded for, so loaders can compare the
        /// requested id against what is held.
        /// </summary>
        public class KeyTexture
        {
            public int id;
            public Texture2D texture;

            /// <summary>
            /// With the texture null after Clear, the next load always runs, because the loaders
            /// test for null before comparing ids, and an id of 0 is never matched.
            /// </summary>
            public void Clear()
            {
                id = 0;
                texture = null;
            }
        }
    }
}
