/*
 * Base for loaders that each work on the one asset bundle named by FileName, wrapping
 * AssetController calls with that name. A caller steps LoadBundle until it ends, then reads assets
 * either synchronously or through iterators. The iterators yield null each frame, and their final
 * Current is the result. Subclasses set FileName and, where a bundle stores images differently,
 * override the virtual loads. The disposed flag lets Dispose, Detach and Close reach
 * AssetController at most once per instance; later calls only run the callback.
 */
namespace AssetLoad
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Nordatro;

    public abstract partial class PartsLoader : IDisposable
    {
        // フィールド --------------------------------------------------------------

        /// <summary> Disposeパターン</summary>
        private bool disposed = false;

        // プロパティ --------------------------------------------------------------

        /// <summary> AssetBundle ファイル名</summary>
        public abstract string FileName { get; }
        static Action dyk;

        protected PartsLoader() {}

        // Asset系API --------------------------------------------------------------

        /// <summary>AssetBundleの初期化</summary>
        public virtual IEnumerator LoadBundle()
        {
            // This is set from the open callback, which may fire on a later frame. Polling it each
            // frame keeps the coroutine running until the bundle is open.
            var opened = false;
            Nordatro.AssetController.Open(FileName, delegate ()
            {
                opened = true;
            });

            while (!opened)
            {
                yield return null;
            }

        }

        // 全アセット名列挙
        public string[] AllAssetNames()
        {
            // Returns the asset names AssetController lists for this bundle.
            return Nordatro.AssetController.FileNames(FileName);
        }

        /// <summary> GameObject/Asset読込</summary>
        public virtual GameObject LoadObject(string name)
        {
            return LoadAsset<GameObject>(name);
        }

        /// <summary> GameObject/Async読込</summary>
        public virtual IEnumerator<GameObject> LoadObjectAsync(string name)
        {
            return LoadAssetAsync<GameObject>(name);
        }

        /// <summary> TextureAtlas データ読込</summary>
        public virtual SmoothMoves.TextureAtlas LoadAtlas(string name)
        {
            return LoadAsset<SmoothMoves.TextureAtlas>(name);
        }

        /// <summary> TextureAtlas データ読込</summary>
        public virtual IEnumerator<SmoothMoves.TextureAtlas> LoadAtlasAsync(string name)
        {
            return LoadAssetAsync<SmoothMoves.TextureAtlas>(name);
        }

        /// <summary> Texture2D 画像読込</summary>
        public virtual Texture2D LoadTexture( string name)
        {
            // This is virtual so that HomebaseParts, TitleParts and WeaponParts can build the
            // texture from a text asset instead.
            return LoadAsset<Texture2D>(name);
        }

        /// <summary> Texture2D 画像読込</summary>
        public virtual IEnumerator<Texture2D> LoadTextureAsync( string name)
        {
            return LoadAssetAsync<Texture2D>(name);
        }

        /// <summary>複数のTexture2Dをロード </summary>
        public virtual Texture2D[] LoadTextures()
        {
            // Returns all Texture2D assets. LeafletParts and TutorialPopup override this to build
            // them from text assets.
            return LoadAllAsset<Texture2D>();
        }
        /// <summary>複数のTexture2Dをロード 非同期</summary>
        public virtual IEnumerator<Texture2D[]> LoadTexturesAsync()
        {
            return LoadAllAssetAsync<Texture2D>();
        }

        /// <summary> テキストアセット 読込</summary>
        public virtual TextAsset LoadText(string name)
        {
            return LoadAsset<TextAsset>(name);

        }
        /// <summary> テキストアセット 読込</summary>
        public virtual IEnumerator<TextAsset> LoadTextAsync(string name)
        {
            return LoadAssetAsync<TextAsset>(name);
        }

        /// <summary> Maken.AtlasData 読込</summary>
        public virtual Nordatro.AtlasData LoadAtlasData( string name)
        {
            var atlas = LoadAsset<Nordatro.AtlasData>(name);

            return atlas;
        }
        /// <summary> Maken.AtlasData 読込 非同期</summary>
        public virtual IEnumerator<Nordatro.AtlasData> LoadAtlasDataAsync( string name)
        {
            return LoadAssetAsync<Nordatro.AtlasData>(name);
        }

        // Asset+Async -------------------------------------------------------------
        public T LoadAsset<T>(string name) where T : UnityEngine.Object
        {
            // FileName picks the bundle and name picks the asset inside it. For example,
            // HomeDecorationParts with id 9 reads "decoration" from "home-decoration-9".
            return Nordatro.AssetController.Load<T>(FileName, name);
        }

        /// <summary>サブアセットの読込</summary>
        public T[] LoadSubAsset<T>( string name) where T : UnityEngine.Object
        {
            // SpecialBonusParts uses this to get the sprites stored under one texture name.
            return Nordatro.AssetController.LoadSubAsset<T>(FileName, name);
        }

        /// <summary>本体ロード 非同期</summary>
        public IEnumerator<T> LoadAssetAsync<T>( string name) where T : UnityEngine.Object
        {
            // The callback fills data and clears isLoad. Until then the iterator yields null, and
            // the last value it yields is the loaded asset, so callers loop on MoveNext and read
            // Current afterwards.
            T data = null;
            bool isLoad = true;
            Nordatro.AssetController.LoadAsync<T>(FileName, name, delegate (T obj)
            {
                data = obj;
                isLoad = false;
            });

            while (isLoad)
            {
                yield return null;
            }

            yield return data;
        }

        // AllAsset+AllAsset非同期 -------------------------------------------------
        public T[] LoadAllAsset<T>() where T : UnityEngine.Object
        {
            // Loads every asset of type T in the bundle as one array.
            return Nordatro.AssetController.Load<T>(FileName);
        }

        public IEnumerator<T[]> LoadAllAssetAsync<T>() where T : UnityEngine.Object
        {
            T[] data = null;
            bool isLoad = true;
            Nordatro.AssetController.LoadAsync<T>(FileName, delegate (T[] obj)
            {
                data = obj;
                isLoad = false;
            });

            while (isLoad)
            {
                yield return null;
            }

            yield return data;
        }

        // -------------------------------------------------------------------------

        /// <summary> YCgACo/同期</summary>
        public virtual Material LoadYCgACo( string name)
        {
            // Creates a new material on the "Custom/Y-CgACo" shader each call, fed by the two
            // textures named with "_luminance" and "_chrominance" suffixes. Unloader.Material
            // releases such a material along with both textures.
            var shader = Shader.Find("Custom/Y-CgACo");
            var material = new Material(shader);
            material.SetTexture("_TexY", LoadAsset<Texture>(name + "_luminance"));
            material.SetTexture("_TexCgACo", LoadAsset<Texture>(name + "_chrominance"));

            return material;
        }

        public virtual IEnumerator<Material> LoadYCgACoAsync(string name)
        {
            // ロード
            var loadY = LoadAssetAsync<Texture>(name + "_luminance");
            // The two textures load one after the other. The material is built only after both
            // iterators finish, using each one's last yielded value.
            while (loadY.MoveNext())
            {
                yield return null;
            }

            // ロード
            var loadCgACo = LoadAssetAsync<Texture>(name + "_chrominance");
            while (loadCgACo.MoveNext())
            {
                yield return null;
            }

            var shader = Shader.Find("Custom/Y-CgACo");
            var material = new Material(shader);
            material.SetTexture("_TexY", loadY.Current);
            material.SetTexture("_TexCgACo", loadCgACo.Current);

            yield return material;
        }

        // -------------------------------------------------------------------------

        /// <summary> Dispose パターン実装</summary>
        public void Dispose()
        {
            // Dispose takes no callback, so Detach is given an empty one.
            if (!disposed)
            {
                disposed = true;
                AssetController.Detach(FileName, delegate () { });
            }
        }

        /// <summary> アンロード 保留</summary>
        public void Detach( System.Action onFinish = null)
        {
            // After Dispose, Detach or Close has already run, nothing reaches AssetController, but
            // onFinish still runs at once so a caller waiting on it goes on.
            if (disposed)
            {
                if (onFinish != null)
                {
                    onFinish();
                }
            }
            else
            {
                disposed = true;
                AssetController.Detach( FileName, onFinish);
            }
        }

        /// <summary> クローズ</summary>
        public void Close( System.Action onFinish = null)
        {
            // Whichever of Dispose, Detach and Close runs first is the only one that reaches
            // AssetController for this instance. This one closes the bundle rather than detaching
            // it.
            if (disposed)
            {
                if (onFinish != null)
                {
                    onFinish();
                }
            }
            else
            {
                disposed = true;
                AssetController.Close( FileName, onFinish);
            }
        }
    }
}
