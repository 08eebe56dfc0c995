/*
 * Holds the state of one gacha draw as a process-wide singleton: the selected group, draw type and
 * plan, the API result, and the asset handles used to show it. Price, draw count and gacha id are
 * derived on demand from the group's GachaData for the current draw type and plan, and fall to 0
 * when nothing is selected. The Load coroutines cache their assets and pair with UnloadGachaAnim
 * and AssetUnload, which close them and null the references. Clear replaces the whole instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GachaEngine
{
    public class DrawGacha
    {
        /// <summary>
        /// Clear replaces this field rather than resetting it, so a reference held from before
        /// Clear keeps the old state.
        /// </summary>
        private static DrawGacha instance = new DrawGacha();

        public static DrawGacha Instance
        {
            get
            {
                return instance;
            }
        }

        public GachaDrawType DrawType { get; private set; }
        public GachaGroupData GachaGroup { get; private set; }
        public GachaPlanType PlanType { get; private set; }
        public int ItemId { get; set; }
        public int TransactionId { get; set; }
        public DrawResult Result { get; set; }
        public Dictionary<int, AssetLoad.WeaponParts> WeaponAssets { get; private set; }
        public AssetLoad.EffectAnimation ElementAsset { get; private set; }
        public AssetLoad.EffectAnimation BrilliantAsset { get; private set; }

        public GameObject AnimObject { get; private set; }
        public Sprite AnimBgSprite { get; private set; }
        private AssetLoad.GachaEffect gachaAsset;

        public Material Basement { get; private set; }

        public int DrawIndex { get; set; }
        
        public DrawGacha()
        {
            PlanType = GachaPlanType.None;
            WeaponAssets = new Dictionary<int, AssetLoad.WeaponParts>();
        }

        public static void Clear()
        {
            instance = new DrawGacha();
        }

        public void SelectGacha(GachaGroupData gachaGroup, GachaDrawType type)
        {
            DrawType = type;
            GachaGroup = gachaGroup;
        }

        public void SelectPlan(GachaPlanType type)
        {
            PlanType = type;
        }

        public void ResetPlan()
        {
            PlanType = GachaPlanType.None;
        }

        public bool IsSelected { get { return GachaGroup != null; } }
        /// <summary>
        /// A draw counts as done only when a group is selected and Result has been set.
        /// </summary>
        public bool IsDraw { get { return IsSelected && Result != null; } }
        /// <summary>
        /// Example: with DrawType Multi, GachaId is GachaGroup.MultiGacha.GetGachaId(PlanType).
        /// With no group selected, or a draw type the group has no data for, GachaData is null and
        /// DrawCount, DrawPrice and GachaId all return 0.
        /// </summary>
        public int DrawCount { get { return GachaData != null ? GachaData.DrawCount : 0; } }
        public int DrawPrice { get { return GachaData != null ? GachaData.Price : 0; } }
        public int GachaId { get { return GachaData != null ? GachaData.GetGachaId(PlanType) : 0; } }
        public GachaData GachaData { get { return IsSelected ? GachaGroup.DrawTypeGachaData(DrawType) : null; } }

        public System.Collections.IEnumerator LoadGachaAnim(int dropId, int colorId, int bgId)
        {
            // Loads only once. Until UnloadGachaAnim nulls gachaAsset, a later call returns at
            // once and ignores its new ids.
            if(gachaAsset != null) { yield break; }
            gachaAsset = new AssetLoad.GachaEffect();
            var loadBundle = gachaAsset.LoadBundle();
            while(loadBundle.MoveNext()) { yield return null; }
            var loadEffect = gachaAsset.LoadGachaEffect(dropId, colorId);
            while(loadEffect.MoveNext()) { yield return null; }
            AnimObject = loadEffect.Current;

            // A bgId of 0 or less skips the background, leaving AnimBgSprite unchanged.
            if(0 < bgId)
            {
                // The using block disposes the background bundle once the sprite has been made;
                // the sprite is kept until UnloadGachaAnim unloads it.
                using(var bgAsset = new AssetLoad.GachaEffectBG(bgId))
                {
                    loadBundle = bgAsset.LoadBundle();
                    while(loadBundle.MoveNext()) { yield return null; }
                    var loadBg = bgAsset.LoadBackgroundAsync();
                    while(loadBg.MoveNext()) { yield return null; }
                    AnimBgSprite = loadBg.Current.ToSprite();
                }
            }
        }

        public System.Collections.IEnumerator UnloadGachaAnim()
        {
            var closed = false;
            // Expects LoadGachaAnim to have run, since gachaAsset is dereferenced here. The
            // references are cleared only after the close callback fires.
            gachaAsset.Close(() => closed = true);
            while(!closed) { yield return null; }

            AssetLoad.Unloader.Sprite(AnimBgSprite);
            gachaAsset = null;
            AnimObject = null;
            AnimBgSprite = null;
        }

        public System.Collections.IEnumerator LoadBrilliantAsset()
        {
            // Loaded once and kept until AssetUnload closes it.
            if(BrilliantAsset == null)
            {
                BrilliantAsset = new AssetLoad.EffectAnimation(26);
                var load = BrilliantAsset.LoadBundle();
                while(load.MoveNext()) { yield return null; }
            }
        }

        public System.Collections.IEnumerator LoadElementAsset(int elementId)
        {
            // Each call may ask for a different element, so any previous effect is closed and
            // replaced rather than reused.
            if(ElementAsset != null)
            {
                var closed = false;
                ElementAsset.Close(() => closed = true);
                while(!closed) { yield return null; }
            }

            // The element id maps to an element type, and the type maps to the effect id that is
            // loaded.
            var elementType = Nordatro.Element.GetType(elementId);
            var effectId = BattleEngine.ElementTypeExtension.EffectId(elementType);
            ElementAsset = new AssetLoad.EffectAnimation(effectId);
            var load = ElementAsset.LoadBundle();
            while(load.MoveNext()) { yield return null; }
        }

        public System.Collections.IEnumerator LoadWeaponAsset(Model.UserWeapon[] userWeapons)
        {
            foreach(var userWeapon in userWeapons)
            {
                // Weapons already loaded are skipped, including repeats within the same array, so
                // the dictionary keeps one handle per weapon id.
                if(WeaponAssets.ContainsKey(userWeapon.weapon_id))
                {
                    continue;
                }

                var weaponAsset = new AssetLoad.WeaponParts(userWeapon.weapon_id);
                var load =  weaponAsset.LoadBundle();
                while(load.MoveNext()) { yield return null; }
                WeaponAssets.Add(userWeapon.weapon_id, weaponAsset);

                // The voice is loaded only for newly obtained weapons, and only after that
                // weapon's bundle has finished loading.
                if (userWeapon.new_arrival)
                {
                    var audioLoad = LoadWeaponVoice(userWeapon.weapon_id);
                    while(audioLoad.MoveNext()) { yield return null; }
                }
            }
        }

        private System.Collections.IEnumerator LoadWeaponVoice(int weaponId)
        {
            var isLoad = true;
            var audioId = 3;
            // The loop waits for the callback, which clears isLoad.
            Nordatro.WeaponVoice.Load(()=>isLoad = false, weaponId, audioId);
            while (isLoad) { yield return null; }
        }

        public System.Collections.IEnumerator LoadBasement()
        {
            if(Basement == null)
            {
                // Loads homebase part 0 and keeps the material LoadYCgACo returns for "ordinary";
                // the bundle is disposed when the using block ends.
                using(var asset = new AssetLoad.HomebaseParts(0))
                {
                    var load = asset.LoadBundle();
                    while(load.MoveNext()) { yield return null; }
                    Basement = asset.LoadYCgACo("ordinary");
                }
            }
        }

        public System.Collections.IEnumerator AssetUnload()
        {
            // Each Close request raises maximum before it is issued, then the loop waits until
            // every callback has raised current. Example: two weapons plus the element effect give
            // maximum 3, and the wait ends when current reaches 3.
            int maximum = 0, current = 0;
            foreach (var asset in WeaponAssets)
            {
                if(asset.Value != null)
                {
                    maximum++;
                    asset.Value.Close(()=>current++);
                }
            }

            if(BrilliantAsset != null)
            {
                maximum++;
                BrilliantAsset.Close(()=>current++);
            }

            if(ElementAsset != null)
            {
                maximum++;
                ElementAsset.Close(()=>current++);
            }
            while(current < maximum) { yield return null; }   // 全てのAssetのUnloadを待つ

            // The handles are dropped only after every close has finished. The basement material
            // is unloaded separately because it is not closed like the bundles.
            WeaponAssets.Clear();
            BrilliantAsset = null;
            ElementAsset = null;

            if(Basement != null)
            {
                AssetLoad.Unloader.Material(Basement);
                Basement = null;
            }
        }

    }
}
