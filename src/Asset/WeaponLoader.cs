/*
 * Caches one MakenTexture per weapon image kind and id, and fills it by running loader coroutines
 * through Nordatro.Coroutine.Entry. Each public Load method builds a Key and calls
 * LoadRetainMakenTexture. That method fetches or creates the shared entry, calls Retain on it and,
 * only while the entry is empty, starts LoadMakenTexture with the asset folder name for that kind.
 * Each Download method runs DownloadAsset instead, which retains the entry, steps the same load
 * with no name to its end, releases the entry and then calls the callback. LoadTextureAsset reads
 * through AssetLoad.WeaponParts and stores either a stand texture or smooth-moves atlases on the
 * entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Asset
{
    public class WeaponLoader
    {
        /// <summary>
        /// Declaration order matters. LoadTextureAsset tests key.type &gt;= Type.SMAtlas, so any
        /// member added after SMAtlas would also take the atlas path. LoadOldTextureAsset also
        /// compares members by their order.
        /// </summary>
        public enum Type
        {
            Card,

            StandS,
            StandS1,
            StandSB,
            StandM,
            StandM1,
            StandLL,

            DamageS,
            DamageS1,
            DamageSB,
            DamageM,
            DamageM1,
            DamageLL,

            Readable,
            StandLL_Readable,
            DamageLL_Readable,

            SmoothMovie,
            SMAtlas
        }
        
        /// <summary>
        /// Dictionary key for the texture cache; two keys are equal only when both the type and the
        /// id match.
        /// </summary>
        public struct Key : System.IEquatable<Key>
        {
            public Type type;
            public int id;

            public Key(Type type, int id)
            {
                this.type = type;
                this.id = id;
            }

            public override int GetHashCode()
            {
                // Combines the two hashes with XOR. For example, (Card, 5) hashes to 0 ^ 5 = 5 and
                // (StandS, 4) to 1 ^ 4 = 5. The dictionary then tells them apart through Equals.
                return this.type.GetHashCode() ^ this.id.GetHashCode();
            }

            public bool Equals(Key other)
            {
                return this.type == other.type && this.id == other.id;
            }

            public override bool Equals(object obj)
            {
                return this.Equals((Key)obj);
            }
        }

        /// <summary>
        /// Every Load and Download call goes through this map, so repeated requests for the same
        /// type and id share one MakenTexture. GetMakenTexture adds entries on their first lookup.
        /// </summary>
        private static Dictionary<Key, MakenTexture> textures = new Dictionary<Key, MakenTexture>();
        
        // Old Asset Load
        private static HashSet<int> loadOldAsset = new HashSet<int>();

        /// <summary>
        /// Returns the shared card entry after calling Retain on it. A load is started only if the
        /// entry is still empty, and the async flag is forwarded to the load coroutine.
        /// </summary>
        public static IMakenTexture LoadCard(int id, bool async)
        {
            Key key = new Key(Type.Card, id);
            return LoadRetainMakenTexture(key, async);
        }

        /// <summary>
        /// Registers DownloadAsset as a coroutine. onComplete runs after the load has ended and
        /// DownloadAsset's own Release has been called, and is skipped when null.
        /// </summary>
        public static void DownloadCard(int id, System.Action onComplete)
        {
            Key key = new Key(Type.Card, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }

        /// <summary>
        /// Battle stand images are cached under StandSB and read from the stand_battle folder.
        /// </summary>
        public static IMakenTexture LoadStandBattle(int id, bool async)
        {
            Key key = new Key(Type.StandSB, id);
            return LoadRetainMakenTexture(key, async);
        }

        public static void DownloadStandBattle(int id, System.Action onComplete)
        {
            Key key = new Key(Type.StandSB, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }

        public static IMakenTexture LoadStandLL(int id, bool async)
        {
            Key key = new Key(Type.StandLL, id);
            return LoadRetainMakenTexture(key, async);
        }

        /// <summary>
        /// Uses its own cache entry under StandLL_Readable. LoadRetainMakenTexture reads it from
        /// the same stand_ll folder as LoadStandLL, but the two entries load and fill separately.
        /// </summary>
        public static IMakenTexture LoadReadableStandLL(int id, bool async)
        {
            Key key = new Key(Type.StandLL_Readable, id);
            return LoadRetainMakenTexture(key, async);
        }

        public static void DownloadStandLL(int id, System.Action onComplete)
        {
            Key key = new Key(Type.StandLL, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }

        // Max Stand
        public static IMakenTexture LoadStandM(int id, bool async)
        {
            Key key = new Key(Type.StandM, id);
            return LoadRetainMakenTexture(key, async);
        }
        public static void DownloadStandM(int id, System.Action onComplete)
        {
            Key key = new Key(Type.StandM, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }
        public static IMakenTexture LoadStandM1(int id, bool async)
        {
            Key key = new Key(Type.StandM1, id);
            return LoadRetainMakenTexture(key, async);
        }
        public static void DownloadStandM1(int id, System.Action onComplete)
        {
            Key key = new Key(Type.StandM1, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }

        // Sketch Stand
        public static IMakenTexture LoadStandS(int id, bool async)
        {
            Key key = new Key(Type.StandS, id);
            return LoadRetainMakenTexture(key, async);
        }

        public static void DownloadStandS(int id, System.Action onComplete)
        {
            Key key = new Key(Type.StandS, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }

        public static IMakenTexture LoadStandS1(int id, bool async)
        {
            Key key = new Key(Type.StandS1, id);
            return LoadRetainMakenTexture(key, async);
        }

        public static void DownloadStandS1(int id, System.Action onComplete)
        {
            Key key = new Key(Type.StandS1, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }
        // Damage BattleScene
        public static IMakenTexture LoadDamageBattle(int id, bool async)
        {
            // Battle damage images are cached under DamageSB and read from the damage_battle
            // folder.
            Key key = new Key(Type.DamageSB, id);
            return LoadRetainMakenTexture(key, async);
        }

        public static void DownloadDamageBattle(int id, System.Action onComplete)
        {
            Key key = new Key(Type.DamageSB, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }

        // Damage LL
        public static IMakenTexture LoadDamageLL(int id, bool async)
        {
            Key key = new Key(Type.DamageLL, id);
            return LoadRetainMakenTexture(key, async);
        }

        /// <summary>
        /// Same split as the readable stand: a separate entry filled from the damage_ll folder.
        /// </summary>
        public static IMakenTexture LoadReadableDamageLL(int id, bool async)
        {
            Key key = new Key(Type.DamageLL_Readable, id);
            return LoadRetainMakenTexture(key, async);
        }

        public static void DownloadDamageLL(int id, System.Action onComplete)
        {
            Key key = new Key(Type.DamageLL, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }

        //Max damage
        public static IMakenTexture LoadDamageM(int id, bool async)
        {
            Key key = new Key(Type.DamageM, id);
            return LoadRetainMakenTexture(key, async);
        }
        public static void DownloadDamageM(int id, System.Action onComplete)
        {
            Key key = new Key(Type.DamageM, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }
        public static IMakenTexture LoadDamageM1(int id, bool async)
        {
            Key key = new Key(Type.DamageM1, id);
            return LoadRetainMakenTexture(key, async);
        }
        public static void DownloadDamageM1(int id, System.Action onComplete)
        {
            Key key = new Key(Type.DamageM1, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }

        //Sketch Damage
        public static IMakenTexture LoadDamageS(int id, bool async)
        {
            Key key = new Key(Type.DamageS, id);
            return LoadRetainMakenTexture(key, async);
        }

        public static void DownloadDamageS(int id, System.Action onComplete)
        {
            Key key = new Key(Type.DamageS, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }

        public static IMakenTexture LoadDamageS1(int id, bool async)
        {
            Key key = new Key(Type.DamageS1, id);
            return LoadRetainMakenTexture(key, async);
        }

        public static void DownloadDamageS1(int id, System.Action onComplete)
        {
            Key key = new Key(Type.DamageS1, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }

        /// <summary>
        /// SMAtlas entries take the atlas branch of LoadTextureAsset, and their asset name is built
        /// from the id rather than a fixed folder.
        /// </summary>
        public static IMakenTexture LoadSMAtlas(int id, bool async)
        {
            Key key = new Key(Type.SMAtlas, id);
            return LoadRetainMakenTexture(key, async);
        }

        public static void DownloadSMAtlas(int id, System.Action onComplete)
        {
            Key key = new Key(Type.SMAtlas, id);
            Nordatro.Coroutine.Entry(DownloadAsset(key, onComplete));
        }
        
        /// <summary>
        /// Lookup-or-create only: a new entry is stored in the cache right away, but nothing is
        /// retained or loaded here.
        /// </summary>
        private static MakenTexture GetMakenTexture(Key key)
        {
            MakenTexture tex;
            if (!textures.TryGetValue(key, out tex))
            {
                tex = new MakenTexture();
                textures[key] = tex;
            }
            return tex;
        }

        /// <summary>
        /// Retain runs on every call, before the empty check, whether or not a load is started
        /// here.
        /// </summary>
        public static MakenTexture LoadRetainMakenTexture(Key key, bool async)
        {
            var tex = GetMakenTexture(key);
            tex.Retain();

            // Only an empty entry triggers a load; later calls for a filled key just return it.
            if (tex.empty)
            {
                IEnumerator enumerator = null;

                // Types with no case here, Readable and SmoothMovie, leave enumerator null, so no
                // load starts and the entry comes back as it is.
                switch (key.type)
                {
                    case Type.Card:
                        enumerator = LoadMakenTexture(tex, key, "card", async);
                        break;

                    case Type.StandSB:
                        enumerator = LoadMakenTexture(tex, key, "stand_battle", async);
                        break;

                    // The readable variant shares the folder name with StandLL but has its own
                    // Key, so it is a separate cache entry.
                    case Type.StandLL:
                    case Type.StandLL_Readable:
                        enumerator = LoadMakenTexture(tex, key, "stand_ll", async);
                        break;

                    case Type.StandM:
                        enumerator = LoadMakenTexture(tex, key, "stand_m", async);
                        break;

                    case Type.StandM1:
                        enumerator = LoadMakenTexture(tex, key, "stand_m1", async);
                        break;

                    case Type.StandS:
                        enumerator = LoadMakenTexture(tex, key, "stand_s", async);
                        break;

                    case Type.StandS1:
                        enumerator = LoadMakenTexture(tex, key, "stand_s1", async);
                        break;


                    case Type.DamageSB:
                        enumerator = LoadMakenTexture(tex, key, "damage_battle", async);
                        break;

                    case Type.DamageLL:
                    case Type.DamageLL_Readable:
                        enumerator = LoadMakenTexture(tex, key, "damage_ll", async);
                        break;

                    case Type.DamageM:
                        enumerator = LoadMakenTexture(tex, key, "damage_m", async);
                        break;

                    case Type.DamageM1:
                        enumerator = LoadMakenTexture(tex, key, "damage_m1", async);
                        break;

                    case Type.DamageS:
                        enumerator = LoadMakenTexture(tex, key, "damage_s", async);
                        break;

                    case Type.DamageS1:
                        enumerator = LoadMakenTexture(tex, key, "damage_s1", async);
                        break;

                    case Type.SMAtlas:
                        // The name comes from the id: for example, id 12 gives weapon_12.
                        enumerator = LoadMakenTexture(tex, key, "weapon_" + key.id, async);
                        break;

                }

                if (enumerator != null)
                {
                    // The load enumerator is handed to Nordatro.Coroutine.Entry, and tex is
                    // returned without this method stepping it.
                    Nordatro.Coroutine.Entry(enumerator);
                }
            }
            return tex;
        }

        /// <summary>
        /// Retain and Release bracket the whole load. Unlike LoadRetainMakenTexture, there is no
        /// empty check here, and the name is null with async false. onComplete is called only after
        /// the Release.
        /// </summary>
        private static IEnumerator DownloadAsset(Key key, System.Action onComplete)
        {
            var tex = GetMakenTexture(key);
            tex.Retain();
            var download = LoadMakenTexture(tex, key, null, false);
            while (download.MoveNext()) yield return null;

            tex.Release();

            if (onComplete != null)
                onComplete();
        }

        /// <summary>
        /// Runs LoadTextureAsset to its end, yielding once per step. It then calls LoadFinish, also
        /// when WeaponParts reported an exception or no texture was stored.
        /// </summary>
        private static IEnumerator LoadMakenTexture(MakenTexture tex, Key key, string name, bool async)
        {
            var load = LoadTextureAsset(tex, key, name, async);
            while (load.MoveNext()) yield return null;

            tex.LoadFinish();
        }

        // Load Asset
        private static IEnumerator LoadTextureAsset(MakenTexture tex, Key key, string name, bool async)
        {
            // WeaponParts is built from the folder name and id. The finally block disposes it when
            // the iterator ends, returns early or is disposed.
            var parts = new AssetLoad.WeaponParts(name, key.id);
            try
            {
                while (parts.Phase == 0) yield return 0;

                if (parts.Exception == null)
                {
                    // SMAtlas is the last Type member, so only SMAtlas keys read atlases; every
                    // other type reads plain textures.
                    if (key.type >= Type.SMAtlas)
                    {
                        IEnumerator<SmoothMoves.TextureAtlas> atlasEnumerator = parts.GetSmoothMoveEnumerator(key.id);
                        while (atlasEnumerator.MoveNext())
                        {
                            // Each non-null atlas is added as a one-element array; null items are
                            // still yielded so the caller keeps stepping.
                            if (atlasEnumerator.Current != null) tex.AddSMAtlas(new[] { atlasEnumerator.Current });
                            yield return atlasEnumerator.Current;
                        }
                    }
                    else
                    {
                        IEnumerator<UnityEngine.Texture2D> enumerator = parts.GetTextureEnumerator();
                        while (enumerator.MoveNext())
                        {
                            // Each non-null texture overwrites tex.stand, so once the loop ends
                            // the last non-null texture from the enumerator is the one kept.
                            if (enumerator.Current != null) tex.stand = enumerator.Current;
                            yield return enumerator.Current;
                        }
                    }
                }
            }
            finally
            {
                parts.Dispose();
            }
        }

        // Load Old Texture
        private static IEnumerator LoadOldTextureAsset(MakenTexture tex, Key key, string name, bool async)
        {
            while (loadOldAsset.Contains(key.id)) yield return 0;
            // Marks the id as busy; another call for the same id waits in the loop above until the
            // finally block removes it.
            loadOldAsset.Add(key.id);

            // Exists Old Asset
            if (OldAssetExists(key.id))
            {
                var parts = new AssetLoad.WeaponParts(name, key.id);
                try
                {
                    while (parts.Phase == 0) yield return 0;

                    if (parts.Exception == null)
                    {
                        IEnumerator<UnityEngine.Texture2D> enumerator = null;

                        int texType;
                        if (key.type >= Type.StandSB)
                            texType = 1;
                        else if (key.type >= Type.DamageSB)
                            texType = 2;
                        else
                            texType = 0;

                        // async chooses ExtractWeaponTexture, otherwise ExtractWeaponTextureSync;
                        // either enumerator is stepped below only if WeaponParts still reports no
                        // exception.
                        if (async)
                        {
                            enumerator = parts.ExtractWeaponTexture(key.id, texType);
                        }
                        else
                        {
                            enumerator = parts.ExtractWeaponTextureSync(key.id, texType);
                        }

                        while (parts.Phase == 0) yield return 0;

                        if (parts.Exception == null)
                        {
                            while (enumerator.MoveNext())
                            {
                                yield return enumerator.Current;
                            }
                        }
                    }
                }
                finally
                {
                    // Disposes the parts and frees the id, so a waiting call for the same id can
                    // pass its Contains loop.
                    parts.Dispose();
                    loadOldAsset.Remove(key.id);
                }
            }
        }

        /// <summary>
        /// Looks for weapon-{id}.dat in MakenConfig.Asset.Directory; for example, id 42 gives
        /// weapon-42.dat. Any exception from building the path or checking the file is logged and
        /// reported as false.
        /// </summary>
        public static bool OldAssetExists(int id)
        {
            try
            {
                string name = string.Format("weapon-{0}{1}", id, ".dat");
                var path = System.IO.Path.Combine(MakenConfig.Asset.Directory, name);
                
                if (System.IO.File.Exists(path))
                    return true;
            }
            catch (System.Exception ex)
            {
                MakenUtil.LogException(ex);
            }
            return false;
        }
    }
}
