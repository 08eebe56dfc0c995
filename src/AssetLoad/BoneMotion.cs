/*
 * Opens an NPC motion bundle that depends on the shared parent bundle npc-motion-0, then loads the
 * motion object from it. The static bundleLock and openAsset are shared by every instance.
 * bundleLock makes other loads wait while the parent is being opened or closed, and openAsset
 * records which motion bundles are open. Call LoadBundle before LoadMotion. Close shuts the motion
 * bundle and, once no motion is left open, the parent as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
    public class BoneMotion
    {
        const string ParentBundleName = "npc-motion-0";
        private string assetName;
        private string fileName;

        /// <summary>
        /// For id 5 the bundle is npc-motion-5 and the object inside it is npc_motion_5.
        /// </summary>
        public BoneMotion(int id)
        {
            assetName = "npc-motion-" + id;
            fileName = "npc_motion_" + id;
        }

        private static bool bundleLock = false;
        private static HashSet<string> openAsset = new HashSet<string>();

        public IEnumerator LoadBundle()
        {
            while (bundleLock)
            {
                yield return null;
            }

            // 親Bundleを開く
            if (!Nordatro.AssetController.IsOpen(ParentBundleName))
            {
                // IsOpen only turns true once the bundle has been stored, so this lock stops a
                // second caller from starting another open of the parent in the meantime.
                bundleLock = true;
                bool opened = false;
                Nordatro.AssetController.Open(ParentBundleName, () =>
                {
                    opened = true;
                });
                while (!opened)
                {
                    yield return null;
                }
                bundleLock = false;
            }

            // 親Bundle内のAssetを開く
            {
                bool opened = false;
                // Marks this motion as open, before its open starts, so Close can tell when the
                // last one is gone.
                openAsset.Add(assetName);
                Nordatro.AssetController.Open(assetName, () =>
                {
                    opened = true;
                });
                while (!opened)
                {
                    yield return null;
                }
            }
        }

        public GameObject LoadMotion()
        {
            return Nordatro.AssetController.Load<GameObject>(assetName, fileName);
        }

        public IEnumerator<GameObject> LoadMotionAsync()
        {
            GameObject obj = null;
            bool isLoad = true;

            Nordatro.AssetController.LoadAsync<GameObject>(assetName, fileName, data =>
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

        public void Close(Action onFinish = null)
        {
            // モーションを閉じる
            Nordatro.AssetController.Close(assetName, () =>
            {
                openAsset.Remove(assetName);

                // While other motions are still open the parent bundle stays; only the last close
                // goes on to shut it.
                if (0 < openAsset.Count)
                {
                    if (onFinish != null) { onFinish(); }
                }
                else
                {
                    // Held until the parent has closed, so a LoadBundle started meanwhile waits
                    // and then opens it again.
                    bundleLock = true;
                    Nordatro.AssetController.Close(ParentBundleName, () =>
                    {
                        bundleLock = false;
                        if (onFinish != null) { onFinish(); }
                    });
                }
            });
        }
    }
}
