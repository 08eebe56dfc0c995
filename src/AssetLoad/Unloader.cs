/*
 * Static helpers that release textures, sprites, materials and atlases. For each texture they
 * choose between Destroy and Resources.UnloadAsset by marks in its name. Texture is the common end
 * point: names containing "(cache)" are left alone, names containing "(bytes)" are destroyed, and
 * the rest are unloaded as loaded assets. Sprite, Sprites, Material and TextureAtlas pass their
 * textures through it, while AtlasData unloads its textures directly. All of them return without
 * action on null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AssetLoad
{
    /// <summary> TextureAtlasのアンロード処理クレンジング</summary>
    public class Unloader
    {

        public const string BinarySuffix = "(bytes)";


        public const string CacheSuffix = "(cache)";

        public static void Material( Material material)
        {
            if( material == null)
            {
                return;
            }

            // YCgACoの場合 TexをDestroyしない、TextAssetのCreateTextureによるものはATRBせずDestroy
            if( material.shader.name == "Custom/Y-CgACo")
            {
                // Only materials on that shader are handled. For any other shader, this method
                // does nothing.
                Texture( material.GetLuminanceTex());
                Texture( material.GetChrominanceTex());
                UnityEngine.Object.Destroy( material);
            }
        }

        public static void AtlasData( Nordatro.AtlasData data)
        {
            if( data == null)
            {
                return;
            }
            
            // アトラス画像一覧リストアップ
            var textures = new Dictionary<string, Texture2D>();
            // The dictionary is keyed by texture name, so sprites sharing a page leave one entry
            // and each texture is unloaded once.
            foreach( var sprite in data.sprites)
            {
                textures[sprite.texture.name] = sprite.texture;
                Resources.UnloadAsset(sprite);
            }
            
            // アトラス画像アンロード
            foreach( var pair in textures)
            {
                Resources.UnloadAsset(pair.Value);
            }
            
            // リスト破棄
            textures.Clear();
            
            // アトラスデータアンロード
            Resources.UnloadAsset(data);
        }

        public static void Sprite( Sprite sprite)
        {
            if( sprite != null)
            {
                Texture( sprite.texture);
                UnityEngine.Object.Destroy( sprite);
            }
        }

        public static void Sprites( Sprite[] sprites)
        {
            if( sprites != null)
            {
                foreach( var sprite in sprites)
                {
                    Sprite( sprite);
                }
            }
        }

        /// <summary>テクスチャアトラスのクレンジング</summary>
        public static void TextureAtlas( SmoothMoves.TextureAtlas atlas)
        {
            if( atlas != null)
            {
                // The texture is released before the material it is read from is unloaded.
                Texture( atlas.material.mainTexture);
                Resources.UnloadAsset( atlas.material);
                Resources.UnloadAsset( atlas);
            }
        }

        /// <summary>一般テクスチャのクレンジング</summary>
        public static void Texture( Texture2D texture)
        {
            Texture( texture as Texture);
        }


        /// <summary>一般テクスチャのクレンジング</summary>
        public static void Texture( Texture texture)
        {
            if( texture == null)
            {
                return;
            }

            // Contains matches anywhere in the name. For example, "icon(cache)" is skipped and
            // "card(bytes)" is destroyed.
            if( texture.name.Contains( CacheSuffix))
            {
                return;
            }

            // テキストからテクスチャを作った場合
            if( texture.name.Contains( BinarySuffix))
            {
                UnityEngine.Object.Destroy(texture);
            }
            // テクスチャが読み込まれていた場合
            else
            {
                Resources.UnloadAsset( texture);
            }
        }
    }
}
