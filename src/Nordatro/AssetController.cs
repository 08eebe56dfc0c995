/*
 * Gives static access to the single AssetManager by forwarding each call to AssetManager.Instance,
 * which creates the manager on first use. Open must have finished before the Load and FileNames
 * calls can find a bundle. Until then they return null, and the async loads pass null to their
 * callback.
 */
using System;

namespace Nordatro
{
    public static class AssetController
    {
        public static void VersionUpdate()
        {
            AssetManager.Instance.VersionUpdate();
        }

        public static int AssetVersion(string assetName)
        {
            return AssetManager.Instance.AssetVersion(assetName);
        }

        public static int LocalVersion(string assetName)
        {
            return AssetManager.Instance.LocalVersion(assetName);
        }

        /// <summary>
        /// True when the server list's version differs from the version saved after the last
        /// successful open; names the list lacks count as version 1.
        /// </summary>
        public static bool VersionModified(string assetName)
        {
            return AssetVersion(assetName) != LocalVersion(assetName);
        }

        /// <summary>
        /// Becomes true only once the bundle has been created and stored, not while its open or
        /// download is still running.
        /// </summary>
        public static bool IsOpen(string assetName)
        {
            return AssetManager.Instance.GetLoadData(assetName) != null;
        }

        public static ILoadData Open(string assetName, Action onFinish)
        {
            return AssetManager.Instance.AssetOpen(assetName, onFinish);
        }

        /// <summary>
        /// Detach unloads the bundle but keeps objects already loaded from it alive; Close passes
        /// true, so those objects are destroyed as well.
        /// </summary>
        public static void Detach(string assetName, Action onFinish)
        {
            AssetManager.Instance.AssetClose(assetName, false, onFinish);
        }

        public static void Close(string assetName, Action onFinish)
        {
            AssetManager.Instance.AssetClose(assetName, true, onFinish);
        }

        public static T Load<T>(string assetName, string fileName) where T : UnityEngine.Object
        {
            return AssetManager.Instance.AssetLoad<T>(assetName, fileName);
        }

        public static T[] Load<T>(string assetName) where T : UnityEngine.Object
        {
            return AssetManager.Instance.AssetLoadAll<T>(assetName);
        }

        public static T[] LoadSubAsset<T>(string assetName, string fileName) where T : UnityEngine.Object
        {
            return AssetManager.Instance.SubAssetLoad<T>(assetName, fileName);
        }

        public static void LoadAsync<T>(string assetName, string fileName, Action<T> onLoad) where T : UnityEngine.Object
        {
            AssetManager.Instance.AssetLoadAsync<T>(assetName, fileName, onLoad);
        }

        public static void LoadAsync<T>(string assetName, Action<T[]> onLoad) where T : UnityEngine.Object
        {
            AssetManager.Instance.AssetLoadAllAsync<T>(assetName, onLoad);
        }

        public static void LoadAsyncSubAsset<T>(string assetName, string fileName, Action<T[]> onLoad) where T : UnityEngine.Object
        {
            AssetManager.Instance.SubAssetLoadAsync<T>(assetName, fileName, onLoad);
        }

        public static string[] FileNames(string assetName)
        {
            return AssetManager.Instance.GetAllAssetNames(assetName);
        }
    }
}
