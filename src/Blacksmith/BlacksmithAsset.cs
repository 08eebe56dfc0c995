/*
 * Loads, hands out and releases the textures and effect objects used by the blacksmith screen.
 * Part textures are cached by name, one weapon's icon and card are held in a WeaponImage, girl
 * textures go through GirlsTexture, and four effect bundles are kept with the object each yields.
 * Load methods are coroutines that callers step to completion; the getters return null until the
 * matching load has set them. Clear releases all of it.
 */
namespace Blacksmith
{
    using AssetLoad;
    using Nordatro;
    using Nordatro.UI;
    using Model;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Holds the icon and card of one weapon; id records which weapon they belong to and is 0 after
    /// Clear.
    /// </summary>
    public class WeaponImage
    {
        public int id;
        public IMakenTexture icon;
        public IMakenTexture card;

        /// <summary>
        /// Each texture is released before its reference is dropped, and id is reset so the next
        /// load is not skipped.
        /// </summary>
        public void Clear()
        {
            if (icon != null) {
                icon.Release();
                icon = null;
            }
            if (card != null) {
                card.Release();
                card = null;
            }

            id = 0;
        }
    }

    public class BlacksmithAsset
    {
        private EffectAnimation effectBuff;
        private EffectAnimation effectHeart;
        private EffectAnimation effectBright1;
        private EffectAnimation effectBright2;
        private GameObject buffObject;
        private GameObject heartObject;
        private GameObject brightObject1;
        private GameObject brightObject2;
        /// <summary>
        /// Only one weapon's pictures are held at a time; loading another id replaces them.
        /// </summary>
        private WeaponImage weaponImage = new WeaponImage();
        private Dictionary<string, Texture2D> parts = new Dictionary<string, Texture2D>();
        private GirlsTexture girls = new GirlsTexture();

        public IEnumerator LoadParts()
        {
            // The previous textures are unloaded first so the dictionary holds only the latest
            // set.
            UnloadParts();
            using (var asset = new BlacksmithParts()) {
                var bundle = asset.LoadBundle();
                while (bundle.MoveNext()) {
                    yield return null;
                }
                var load = asset.LoadTexturesAsync();
                while (load.MoveNext()) {
                    yield return null;
                }
                // After the loop, load.Current holds the loaded textures; textures with the same
                // name overwrite one another, so the last one wins.
                foreach (var texture in load.Current) {
                    parts[texture.name] = texture;                    
                }
            }
        }

        public void UnloadParts()
        {
            foreach (var pair in parts) {
                Unloader.Texture(pair.Value);
            }
            parts.Clear();
        }

        public Texture2D GetParts(string name)
        {
            return parts.TryGetValue(name);
        }

        // ウエポン画像ロードアンロード ///////////////////////////////////////

        public IEnumerator LoadWeaponImage(int id)
        {
            // A request for the id already held returns at once, so repeated calls do not reload.
            if (weaponImage.id == id) {
                yield break;
            }
            weaponImage.Clear();
            weaponImage.icon = Asset.WeaponLoader.LoadStandS1(id, false);
            weaponImage.card = Asset.WeaponLoader.LoadCard(id, true);
            // The coroutine waits for both textures, so WeaponIcon and WeaponCard are both ready
            // when it ends.
            while (!weaponImage.icon.complete || !weaponImage.card.complete) {
                yield return null;
            }
        }

        public Texture2D WeaponIcon()
        {
            return (weaponImage.icon == null) ? null : weaponImage.icon.texture;
        }

        public Texture2D WeaponCard()
        {
            return (weaponImage.card == null) ? null : weaponImage.card.texture;
        }

        // ガールロードアンロード /////////////////////////////////////////////

        public IEnumerator LoadWeaponGirl(int id)
        {
            // The same id's standing texture is released before it is loaded again.
            UnloadWeaponGirl(id);
            var tex = girls.LoadStand(id, false, true);
            while (!tex.complete) {
                yield return null;
            }
        }

        public void UnloadWeaponGirl(int id)
        {
            girls.ReleaseStand(id, false);
        }

        public Texture2D GetWeaponGirl(int id)
        {
            return girls.GetStand(id, false).TryGetTexture();
        }

        // ランク ////////////////////////////////////////////////////////////

        public Sprite WeaponAttackRank(int value)
        {
            return WeaponParameterRank("attack", value);
        }

        public Sprite WeaponDefenseRank(int value)
        {
            return WeaponParameterRank("defense", value);
        }

        /// <summary>
        /// Scans the master rank rows of the given category and returns the icon of the first row
        /// whose inclusive min to max range holds value. Example: with attack rows 0–99 and
        /// 100–199, a value of 100 matches the second row. If no row matches, the result is null.
        /// </summary>
        private Sprite WeaponParameterRank(string category, int value)
        {
            var ranks = MasterData.WeaponParameterRanks;
            for (var i = 0; i < ranks.Count; i++) {
                if (ranks[i].category != category) {
                    continue;
                }
                if(ranks[i].min <= value && value <= ranks[i].max) {
                    return IconAtlas.ParameterRank(ranks[i].rank);
                }
            }
            return null;
        }

        // ガールズロードアンロード //////////////////////////////////////////

        public void LoadGirlsFace(UserWeapon userWeapon)
        {
            // Faces are keyed by weapon id and break state, so the broken and unbroken faces of a
            // weapon are separate entries.
            girls.LoadFaceInfo(userWeapon.weapon_id, userWeapon.IsBreak(), true);
        }

        public Texture2D GetGirlFace(UserWeapon userWeapon)
        {
            return girls.GetFaceInfo(userWeapon.weapon_id, userWeapon.IsBreak()).TryGetTexture();
        }

        // エフェクト ////////////////////////////////////////////////////////

        public IEnumerator LoadBuffEffect()
        {
            // The bundle loads only once; later calls end at once until UnloadBuffEffect clears
            // it.
            if (effectBuff == null) {
                effectBuff = new EffectAnimation(16);
                var bundle = effectBuff.LoadBundle();
                while (bundle.MoveNext()) {
                    yield return null;
                }
                buffObject = effectBuff.LoadObject("effect_m");
            }
        }

        public void UnloadBuffEffect()
        {
            if (effectBuff != null) {
                effectBuff.Close();
                effectBuff = null;
            }
            // The object reference is dropped even if no effect was loaded.
            buffObject = null;
        }

        public GameObject EffectBuff()
        {
            return buffObject;
        }

        public IEnumerator LoadHeartEffect()
        {
            if (effectHeart == null) {
                effectHeart = new EffectAnimation(29);
                var bundle = effectHeart.LoadBundle();
                while (bundle.MoveNext()) {
                    yield return null;
                }
                heartObject = effectHeart.LoadObject("effect_m");
            }
        }

        public void UnloadHeartEffect()
        {
            if (effectHeart != null) {
                effectHeart.Close();
                effectHeart = null;
            }
            heartObject = null;
        }

        public GameObject EffectHeart()
        {
            return heartObject;
        }

        public IEnumerator LoadBrightEffect()
        {
            // The two bright bundles load one after the other, and each is skipped on its own if
            // it is already loaded.
            if (effectBright1 == null) {
                effectBright1 = new EffectAnimation(27);
                var bundle = effectBright1.LoadBundle();
                while (bundle.MoveNext()) {
                    yield return null;
                }
                brightObject1 = effectBright1.LoadObject("effect_l");
            }
            if (effectBright2 == null) {
                effectBright2 = new EffectAnimation(28);
                var bundle = effectBright2.LoadBundle();
                while (bundle.MoveNext()) {
                    yield return null;
                }
                brightObject2 = effectBright2.LoadObject("effect_l");
            }
        }

        public void UnloadBrightEffect()
        {
            if (effectBright1 != null) {
                effectBright1.Close();
                effectBright1 = null;
            }
            brightObject1 = null;
            if (effectBright2 != null) {
                effectBright2.Close();
                effectBright2 = null;
            }
            brightObject2 = null;
        }

        public GameObject EffectBright1()
        {
            return brightObject1;
        }

        public GameObject EffectBright2()
        {
            return brightObject2;
        }

        /// <summary>
        /// Releases everything this class holds; the load methods can be called again afterwards.
        /// </summary>
        public void Clear()
        {
            weaponImage.Clear();
            girls.AllRelease();
            UnloadParts();
            UnloadBuffEffect();
            UnloadHeartEffect();
            UnloadBrightEffect();
        }
    }
}
