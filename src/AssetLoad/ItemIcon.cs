/*
 * Loads the "ItemIcon" atlas from the "item" bundle once into a static field and serves item
 * sprites from it by name or id. LoadBundle skips the work while the atlas is loaded and
 * AssetController reports no version change. Otherwise it drops the old atlas, opens the bundle,
 * loads the atlas and detaches. The GetIcon helpers build names such as "item_2000" or
 * "item_2000_l" and fall back to the IconNone sprite. Before any load, they return null.
 */
namespace AssetLoad
{
    using System.Collections;
    using System.Collections.Generic;
    using Nordatro;
    using UnityEngine;

    public class ItemIcon : PartsLoader
    {
        public const string Ruby  = "item_2000"; // ルビー
        public const string Emerald = "item_2001"; // エメラルド
        public const string Medal = "item_2002"; // メダル
        public const string Diamond = "item_2003"; // ダイヤモンド
        public const string IconNone = "item_none";
        /// <summary> アイコン集約されたアトラスデータ</summary>
        static AtlasData atlas;

        public ItemIcon() {}

        /// <summary> The shared atlas is in memory.</summary>
        public static bool loaded { get { return atlas != null; } }

        public override string FileName { get { return "item"; } }

        // override

        public override IEnumerator LoadBundle()
        {
            // ロード済みなら変更チェック
            if (atlas != null)
            {
                // A changed version means the cached atlas is stale, so it is unloaded and loaded
                // again below.
                if (AssetController.VersionModified(FileName))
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

            atlas = base.LoadAtlasData("ItemIcon");

            // Detach sets this loader's disposed flag, so any later Dispose, Detach or Close on it
            // only runs the callback.
            Detach();
        }

        /// <summary> アイテム画像 名前で参照</summary>
        public Sprite this[string name] { get { return GetIcon(name); } }
        /// <summary> アイテム画像 idで参照</summary>
        public Sprite this[int id] { get { return GetIcon(id); } }

        // helper

        /// <summary> アイテム画像 名前で参照</summary>
        public static Sprite GetIcon( string name)
        {
            return FindSprite(name);
        }

        public static Sprite GetIcon( int id)
        {
            return GetIcon("item_" + id);
        }

        public static Sprite GetIconLarge(int id)
        {
            return GetIcon("item_" + id + "_l");
        }

        /// <summary>
        /// The "?" icon of a rank (rarity), e.g. rank 2 looks up "item_none_2"; falls back to IconNone.
        /// </summary>
        public static Sprite GetNoneIcon(int rank)
        {
            return GetIcon(IconNone + "_" + rank);
        }

        static Sprite FindSprite(string name)
        {
            if (atlas == null)
            {
                return null;
            }

            var sprite = atlas.FindSprite(name);
            if (sprite == null)
            {
                // アイコンが無ければ？が入ったアイコンに
                sprite = atlas.FindSprite(IconNone);
            }
            return sprite;

        }

        public static void AtlasCashClear()
        {
            // This unloads the atlas's sprites, textures and data through Unloader, then clears
            // the field. After that, loaded turns false and the next LoadBundle reloads; a null
            // atlas passes through unchanged.
            AssetLoad.Unloader.AtlasData(atlas);
            atlas = null;
        }
    }
}
