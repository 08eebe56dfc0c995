/*
 * Opens, reads from and closes one enemy's bundle, "enemy-" + id, together with the bundle
 * "enemy-effects" that all enemies share. LoadBundle is a coroutine. It first opens the shared
 * bundle if AssetController reports it closed, then opens the enemy's own bundle, yielding each
 * frame until each open callback fires. Objects are then read with LoadMotion or LoadMotionAsync.
 * Close shuts the enemy bundle and, once the static set of open enemies is empty, the shared
 * bundle too. The static bundleLock flag makes a LoadBundle wait while the shared bundle is being
 * opened or closed.
 */
using System.Collections;
using System.Collections.Generic;

namespace AssetLoad
{
    /// <summary> バトル</summary>
    public class EnemyParts
    {
        // -- パラメータ ------------------------------

        /// <summary> 個別の敵で使われるパーティクル</summary>
        private const string EffectBundleName = "enemy-effects";

        private string assetName;
        private string fileName;

        /// <summary>
        /// Shared by all instances: holds the per-enemy bundles opened or being opened, so the
        /// last Close can also close the shared effect bundle.
        /// </summary>
        static HashSet<string> openAsset = new HashSet<string>();

        // -- コンストラクタ ------------------------------

        /// <summary> コンストラクタ</summary>
        public EnemyParts( int id)
        {
            // The bundle name uses a hyphen and the object name an underscore, so id 12 reads
            // object "enemy_12" from bundle "enemy-12".
            assetName = "enemy-" + id;
            fileName = "enemy_" + id;
        }


        // -- パブリック関数 ------------------------------

        static bool bundleLock = false;

        /// <summary> バンドルをオープン、詳細ウィンドウを開く時に呼ぶ</summary>
        public IEnumerator LoadBundle()
        {
            // The flag is static, so an enemy waits here while any other instance is opening or
            // closing the shared effect bundle.
            while (bundleLock)
            {
                yield return null;
            }

            // 共通バンドルをオープン
            if (!Nordatro.AssetController.IsOpen(EffectBundleName))
            {
                // 排他開始
                bundleLock = true;

                // This is set from the open callback. The loop below polls it once per frame, so
                // the coroutine only moves on after the bundle reports open.
                var opened = false;
                Nordatro.AssetController.Open(EffectBundleName, delegate ()
                {
                    opened = true;
                });

                while (!opened)
                {
                    yield return null;
                }

                // 排他終了
                bundleLock = false;
            }

            // 個別バンドルをオープン
            {
                var opened = false;
                // The name is added before the open starts, so a Close meanwhile leaves the shared
                // effect bundle open for this enemy.
                openAsset.Add(assetName);
                Nordatro.AssetController.Open(assetName, delegate ()
                {
                    opened = true;
                });


                while (!opened)
                {
                    yield return null;
                }
            }
        }

        /// <summary> バンドル内オブジェクト取得(Asset)</summary>
        public UnityEngine.GameObject LoadMotion()
        {
            return Nordatro.AssetController.Load<UnityEngine.GameObject>(assetName, fileName);
        }

        /// <summary> バンドル内オブジェクト取得(Asset/非同期)</summary>
        public IEnumerator<UnityEngine.GameObject> LoadMotionAsync()
        {
            // 本体
            UnityEngine.GameObject obj = null;
            var isLoad = true;

            // The callback stores the object and clears isLoad. Until then the iterator yields
            // null each frame, and its last yielded value is the object, which callers read from
            // Current after MoveNext returns false.
            Nordatro.AssetController.LoadAsync<UnityEngine.GameObject>(assetName, fileName, delegate (UnityEngine.GameObject data)
            {
                obj = data;
                isLoad = false;
            });

            while (isLoad)
            {
                yield return null;
            }

            yield return obj;
        }

        /// <summary> モーションバンドルをクローズ、詳細ウィンドウを閉じる時に呼ぶ</summary>
        public void Close(System.Action onFinish = null)
        {
            Nordatro.AssetController.Close(assetName, delegate ()
            {
                // This runs after the enemy bundle has closed. If other enemies remain in the set,
                // onFinish runs at once. If the set is empty, the shared bundle is closed first
                // and onFinish waits for that.
                openAsset.Remove(assetName);
                if (0 < openAsset.Count)
                {
                    if (onFinish != null)
                    {
                        onFinish();
                    }
                }
                else
                {
                    // 排他開始
                    bundleLock = true;

                    // 共通バンドルをクローズ
                    Nordatro.AssetController.Close(EffectBundleName, delegate ()
                    {
                        // 排他終了
                        bundleLock = false;

                        if (onFinish != null)
                        {
                            onFinish();
                        }
                    });
                }
            });
        }
    }
}
