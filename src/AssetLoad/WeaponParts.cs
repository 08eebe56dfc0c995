/*
 * Loads a weapon's images and atlas from bundle "weapon-" + id. Names listed in BytesAsset are
 * stored as text assets. LoadTexture and LoadTextureAsync therefore check IsBinary and either
 * build a texture from the TextAsset and unload it, or use the plain PartsLoader texture load. The
 * name-and-id constructor calls Begin with the name, and both Extract methods load resourcePath.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;
using Nordatro;

namespace AssetLoad
{
    /// <summary>
    /// 武具系のバンドル制御
    /// </summary>
    public class WeaponParts : PartsLoader
    {
        // テクスチャ名
        public const string Card = "card"; // カードデータ
        public const string StandS = "stand_s"; // 詳細画面
        public const string StandS1 = "stand_s1"; // 詳細画面
        public const string StandSB = "stand_battle"; // バトル画面表示用（ターンオーバー中）
        public const string StandM = "stand_m"; // 通常
        public const string StandM1 = "stand_m1"; // 滅王紋解放状況で差し替え
        public const string StandLL = "stand_ll"; // ズーム用
        public const string DamageS = "damage_s"; // 詳細画面
        public const string DamageS1 = "damage_s1"; // 詳細画面
        public const string DamageSB = "damage_battle"; // バトル画面表示用（ダメージ）
        public const string DamageM = "damage_m"; // 通常
        public const string DamageM1 = "damage_m1"; // 滅王紋解放状況で差し替え
        public const string DamageLL = "damage_ll"; // ズーム用

        // Asset ID
        private string assetId;

        // コンストラクタ
        public WeaponParts( int id)
        {
            this.assetId = id.ToString();
        }

        /// <summary>
        /// 旧API: starts opening bundle "weapon-" + id at once, for the texture or atlas name.
        /// </summary>
        public WeaponParts( string name, int id) : this( id)
        {
            Begin( name);
        }

        /// <summary>
        /// 旧API: the texture named at construction. texType (0 card, 1 stand, 2 damage) only told
        /// the old packages apart; the name already says which.
        /// </summary>
        public IEnumerator<Texture2D> ExtractWeaponTexture( int id, int texType)
        {
            return LoadTextureAsync( resourcePath);
        }

        public IEnumerator<Texture2D> ExtractWeaponTextureSync( int id, int texType)
        {
            // The texture loads synchronously at the first MoveNext and is yielded once. This
            // gives the same iterator shape as ExtractWeaponTexture.
            yield return LoadTexture( resourcePath);
        }

        // GP02-Binary化テクスチャ
        public static string[] BytesAsset = new string[]
        {
            "card",
            "stand_ll",
            "damage_ll",
        };


        /// <summary> AssetBundle ファイル名</summary>
        public override string FileName { get { return "weapon-" + assetId; } }

        /// <summary> Binary化されているファイルか</summary>
        public static bool IsBinary( string name)
        {
            // This is an exact, case-sensitive match: "card" counts as binary, but "Card" and
            // "stand_m" do not. BytesAsset is a public static array, so changing it changes this
            // result everywhere.
            return BytesAsset.Any( delegate( string file){ return file == name;});
        }

        /// <summary> TextureAtlas データ読込</summary>
        public TextureAtlas LoadAtlas()
        {
            // The atlas name uses an underscore while the bundle uses a hyphen, so id 30 reads
            // "weapon_30" from "weapon-30".
            var name = "weapon_" + assetId;
            return base.LoadAtlas( name);
        }

        /// <summary> TextureAtlas データ読込</summary>
        public IEnumerator<TextureAtlas> LoadAtlasAsync()
        {
            var name = "weapon_" + assetId;
            return base.LoadAtlasAsync( name);
        }

        /// <summary> Texture2D 画像読込</summary>
        public override Texture2D LoadTexture( string name)
        {
            // Passes true for makeNoLongerReadable. Callers who need false call
            // LoadReadableTexture directly.
            return LoadReadableTexture( name, true);
        }


        /// <summary> Texture2D 画像読込</summary>
        public Texture2D LoadReadableTexture( string name, bool makeNoLongerReadable)
        {
            Texture2D texture = null;

            // Only BytesAsset names take the text path. Others, such as "stand_m", load as
            // ordinary textures through PartsLoader.
            if( IsBinary( name))
            {
                var file = base.LoadText( name);
                if( file != null)
                {
                    // A missing text asset leaves texture null, and null is returned.
                    texture = file.CreateTexture(name, makeNoLongerReadable);
                    Resources.UnloadAsset( file); // ドライブ上の空きが足りないと名前衝突警告が出るので
                }
            }
            else
            {
                texture = base.LoadTexture(name);
            }

            return texture;
        }

        public override IEnumerator<Texture2D> LoadTextureAsync( string name)
        {
            Texture2D texture = null;

            if( IsBinary( name))
            {
                // Yields null each frame while loading, and builds the texture only after the text
                // load ends. This path calls CreateTexture without the makeNoLongerReadable
                // argument.
                var load = base.LoadTextAsync(name);
                while (load.MoveNext())
                {
                    yield return texture;
                }

                if( load.Current != null)
                {
                    texture = load.Current.CreateTexture(name);
                    Resources.UnloadAsset( load.Current); // ドライブ上の空きが足りないと名前衝突警告が出るので
                }
            }
            else
            {
                var load = base.LoadTextureAsync(name);
                while (load.MoveNext())
                {
                    yield return texture;
                }

                // The last yield returns this texture, so callers read Current after MoveNext
                // returns false.
                texture = load.Current;
            }
            yield return texture;
        }
    }
}
