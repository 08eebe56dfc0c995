/*
 * Caches every AtlasData in the "menu" bundle in a static dictionary keyed by asset name.
 * LoadBundle reuses the cache unless AssetController reports a newer version. Otherwise it clears
 * the cache, opens the bundle, loads all atlases and detaches. GetAtlasData then looks atlases up
 * by name, such as the Button and JobFilter constants.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AssetLoad
{
    public class MenuParts : PartsLoader
    {
        // 非同期とキャストを省略したタイプ

        public const string Button = "ButtonAtlas";
        public const string JobFilter = "JobFilterAtlas";

        // キャッシュ
        static Dictionary<string, Nordatro.AtlasData> atlases;

        public MenuParts() {}

        /// <summary> AssetBundle ファイル名</summary>
        public override string FileName { get { return "menu"; } }

        // override

        public override IEnumerator LoadBundle()
        {
            // ロード済みなら変更があるかチェック
            if (atlases != null)
            {
                if (Nordatro.AssetController.VersionModified(FileName))
                {
                    AtlasCashClear();
                }
                else
                {
                    yield break;
                }
            }

            var load = base.LoadBundle();
            while (load.MoveNext())
            {
                yield return null;
            }

            var data = LoadAllAsset<Nordatro.AtlasData>();
            // If no atlases are found, the dictionary stays null. ToDictionary throws if two
            // atlases share a name.
            if (data != null && 0 < data.Length)
            {
                atlases = data.ToDictionary(data1 => data1.name, data1 => data1);

            }
            Detach();

        }

        // helper

        public Nordatro.AtlasData GetAtlasData(string name)
        {
            Nordatro.AtlasData data = null;
            // A name missing from the cache gives null.
            atlases.TryGetValue(name, out data);
            return data;
        }

        public void AtlasCashClear()
        {
            
            foreach(var pair in atlases)
            {
                AssetLoad.Unloader.AtlasData(pair.Value);
            }
            atlases = null;
        }
    }
}
