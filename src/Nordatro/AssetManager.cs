/*
 * Opens, loads from and closes asset bundles, downloading and decompressing them when the locally
 * saved version does not match the server's list. Each long task is an IEnumerator that is stepped
 * once when it starts, then once per frame by Update, which drops it when it ends. lockKeys keeps
 * tasks in order: the asset-version key is held while the version list is fetched, and a bundle's
 * name is held while that bundle is being opened. assetMap holds only bundles that opened
 * successfully. Loads retain their entry while running, and Close waits for the count to reach
 * zero.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Nordatro
{
    public class AssetManager : MonoBehaviour
    {
        const string UpdateKey = "asset-version";

        static AssetManager instance;

        /// <summary>
        /// Stays -1 until the first version list has been unpacked; Open takes -1 as the signal to
        /// fetch a list first.
        /// </summary>
        int currentVersion = -1;

        /// <summary>
        /// Server versions keyed by file name, replaced as a whole each time a new list is
        /// unpacked.
        /// </summary>
        Dictionary<string, AssetLoad.AssetInfo> assetInfo = new Dictionary<string, AssetLoad.AssetInfo>();
        /// <summary>
        /// Only bundles that were created successfully; a failed open leaves no entry, so a later
        /// open tries again.
        /// </summary>
        Dictionary<string, AssetData> assetMap = new Dictionary<string, AssetData>();
        HashSet<string> lockKeys = new HashSet<string>();

        /// <summary>
        /// Running tasks stepped by Update; the public methods add a task only after a first step
        /// that did not finish.
        /// </summary>
        List<IEnumerator> loadAssets = new List<IEnumerator>();

        public static AssetManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<AssetManager>();
                    if (instance == null)
                    {
                        // When AddComponent runs Awake here, instance is still null, so the
                        // Instance call in Awake finds this same component through
                        // FindObjectOfType and keeps it.
                        var obj = new GameObject("~AssetManager");
                        instance = obj.AddComponent<AssetManager>();
                    }
                }
                return instance;
            }
        }

        public ILoadData DownloadData { get; private set; }
        public Dictionary<string, AssetLoad.AssetInfo> Versions { get { return assetInfo; } }

        public ILoadData GetLoadData(string assetName)
        {
            return (assetMap.ContainsKey(assetName)) ?
                 assetMap[assetName] : null;
        }

        void Awake()
        {
            // Any second manager is destroyed, leaving the one Instance returns, which survives
            // scene loads.
            if (Instance == this)
            {
                DontDestroyOnLoad(gameObject);
                transform.position = Vector3.zero;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void Update()
        {
            // Each task is stepped once per frame and removed when MoveNext reports that it has
            // ended.
            loadAssets.RemoveAll(load => !load.MoveNext());
        }

        public void VersionUpdate()
        {
            // The first step runs now and takes the update lock unless another fetch holds it, so
            // an Open queued right after already finds the lock held.
            var fetch = FetchVersion();
            if (fetch.MoveNext())
            {
                loadAssets.Add(fetch);
            }
        }

        // バージョンの更新
        IEnumerator FetchVersion()
        {
            while (lockKeys.Contains(UpdateKey))
            {
                yield return null;
            }

            lockKeys.Add(UpdateKey);

            // バージョン記述ファイルのパス
            var path = MakenConfig.Asset.URL + "/version/android/";

            // 現在のバージョンが記述されたファイルを開く
            int version = 0;
            {
                // The success callback fills version, which the loop below polls each frame; 0
                // means nothing has arrived yet.
                var www = MakenWWW.Get(path + "current", null);
                www.Retry();
                www.Success(t =>
                {
                    version = int.Parse(t);
                });
            }

            // 現在のバージョンが記述されたファイルの読み込みを待つ
            while (version == 0)
            {
                yield return null;
            }

            // AssetBundleのバージョンが更新された場合
            if (currentVersion != version)
            {
                // The full list is fetched only when the server's number differs from the one
                // held, so a repeat call with no change costs only the small current request.
                byte[] bytes = null;
                var www = MakenWWW.GetAndGetBytes(path + string.Format("version-{0}", version), null);
                www.Retry();
                www.Success(b =>
                {
                    bytes = b;
                });

                while (bytes == null)
                {
                    yield return null;
                }

                var packer = new MsgPack.ObjectPacker();
                var data = packer.Unpack<AssetLoad.AssetVersion>(bytes);
                // ToDictionary throws if two entries share a name; currentVersion is taken from
                // the unpacked list, not from the current file.
                assetInfo = data.files.ToDictionary(i => i.name);
                currentVersion = data.version;
            }

            lockKeys.Remove(UpdateKey);
        }

        /// <summary>
        /// Returns a fresh AssetData at once, with progress -1 until the task starts. When the
        /// bundle is already open, this object only receives copies of the stored progress and
        /// version, and loads go through the stored entry.
        /// </summary>
        public ILoadData AssetOpen(string assetName, Action onFinish)
        {
            var data = new AssetData();
            data.name = assetName;
            data.progress = -1f;

            var open = Open(data, onFinish);
            if (open.MoveNext())
            {
                loadAssets.Add(open);
            }
            return data;
        }

        // アセットを開く
        IEnumerator Open(AssetData data, Action onFinish)
        {
            while (lockKeys.Contains(UpdateKey))
            {
                yield return null;
            }

            // With no version list yet, this starts a fetch, queues a new Open behind the fetch's
            // lock and ends; the queued Open takes the normal path once the list is in.
            if (currentVersion == -1)
            {
                VersionUpdate();
                loadAssets.Add(Open(data, onFinish));
            }
            else
            {
                // Waiting on the name makes two opens of one bundle run one after the other; the
                // second finds the bundle in assetMap and only reports back.
                while (lockKeys.Contains(data.name))
                {
                    yield return null;
                }

                // すでに読み込まれていたら何もしない
                if (assetMap.ContainsKey(data.name))
                {
                    data.progress = assetMap[data.name].progress;
                    data.version = assetMap[data.name].version;

                    if (onFinish != null) { onFinish(); }
                    yield break;
                }

                lockKeys.Add(data.name);

                data.progress = 0f;
                data.version = AssetVersion(data.name);
                var localVersion = LocalVersion(data.name);

                // A local file is used only when a version was saved before and it matches the
                // server's. With server version 3, local version 3 reads name.dat from disk and
                // local version 2 downloads version 3.
                if (0 < localVersion && localVersion == data.version)
                {
                    // ローカルにある場合
                    data.bundle = CreateAssetBundle(data.name);
                }

                if (data.bundle == null)
                {
                    // ダウンロード
                    var download = DownloadAsset(data);
                    while (download.MoveNext())
                    {
                        yield return null;
                    }
                }

                // Progress is set to 1 and onFinish still runs when creation failed, so the only
                // sign of failure is that the bundle never appears in assetMap.
                data.progress = 1f;

                if (data.bundle != null)
                {
                    assetMap.Add(data.name, data);
                    // The local version is saved only on success, so a failed download is tried
                    // again on the next open.
                    VersionData.Set(data.name, data.version);
                }
                else
                {
                    Debug.LogErrorFormat("Create Bundle Error {0}", data.name);
                }

                // The name lock is released before onFinish, so code run from the callback can
                // open, load or close this bundle without waiting.
                lockKeys.Remove(data.name);

                if (onFinish != null) { onFinish(); }
            }
        }

        /// <summary>
        /// アセットバンドル内のアセット一覧を取得
        /// </summary>
        public string[] GetAllAssetNames(string assetName)
        {
            if (assetMap.ContainsKey(assetName) == true)
            {
                return assetMap[assetName].bundle.GetAllAssetNames();
            }

            return null;
        }

        public int AssetVersion(string name)
        {
            // A name missing from the server list, or any name before a list has arrived, counts
            // as version 1.
            return (assetInfo != null && assetInfo.ContainsKey(name)) ?
                   assetInfo[name].version : 1;
        }

        public int LocalVersion(string name)
        {
            return VersionData.Get(name);
        }

        AssetBundle CreateAssetBundle(string name)
        {
            var fileName = name + ".dat";
            var fileData = Path.Combine(MakenConfig.Asset.Directory, fileName);

            // AssetBundle.CreateFromFile loads synchronously; null comes back when no file is
            // there.
            return File.Exists(fileData) ? AssetBundle.CreateFromFile(fileData) : null;
        }

        IEnumerator DownloadAsset(AssetData data)
        {
            // When several downloads run at once, DownloadData holds the first of them; it is set
            // to null when this download ends.
            if (DownloadData == null)
            {
                DownloadData = data;
            }

            // A bundle named battle at version 3 fetches battle.v3.cmp from the package folder and
            // stores it as battle.cmp beside the unpacked files.
            var fileName = string.Format("{0}.v{1}{2}", data.name, data.version, ".cmp");
            var fileURL = MakenConfig.Asset.URL + "/package/android/" + fileName;
            var assetsDir = MakenConfig.Asset.Directory;
            var tmpFile = Path.Combine(assetsDir, data.name + ".cmp");

            if (!Directory.Exists(assetsDir))
            {
                Directory.CreateDirectory(assetsDir);
            }

            Debug.LogFormat("DL ({0}) {1}", data.version, fileURL);

            bool isApi = true;
            var www = MakenWWW.GetAndGetBytes(fileURL, null);
            www.Retry();
            www.WaitTimeOut(30 * 1000); // 30秒
            // Progress goes into the AssetData that AssetOpen handed back, so callers can show it
            // while they wait.
            www.Progress(value => data.progress = value);
            www.Success(bytes =>
            {
                // File writing runs through ThreadAction so the frame loop is not held up; isApi
                // flips once the write has ended, and a failed write (e.g. a full disk) leaves the
                // decompression below to fail.
                ThreadAction.Enqueue(() =>
                {
                    // 一時ファイル保存
                    try
                    {
                        File.WriteAllBytes(tmpFile, bytes);
                    }
                    finally
                    {
                        isApi = false;
                    }
                });
            });

            while (isApi)
            {
                yield return null;
            }

            // The loop below treats 0 as still running; only a status of 1 leads on to creating
            // the bundle from the unpacked .dat file.
            var lzmaStatus = 0;
            ThreadAction.Enqueue(() =>
            {
                // 解凍
                lzmaStatus = lzma.doDecompress7zip(tmpFile, assetsDir, true, false, null, null);

                // 一時ファイルを削除
                if (File.Exists(tmpFile))
                {
                    // The compressed file is removed whether or not decompression worked.
                    File.Delete(tmpFile);
                }
            });

            while (lzmaStatus == 0)
            {
                yield return null;
            }

            if (lzmaStatus == 1)
            {
                data.bundle = CreateAssetBundle(data.name);
            }
            else
            {
                Debug.LogErrorFormat("Decompress Error ({0}) {1}", lzmaStatus, fileName);
            }

            DownloadData = null;
        }

        public T AssetLoad<T>(string assetName, string fileName) where T : UnityEngine.Object
        {
            // Synchronous loads return null when the bundle is not open, and LoadAsset also gives
            // null for a name the bundle does not hold.
            return (assetMap.ContainsKey(assetName)) ?
                   assetMap[assetName].bundle.LoadAsset<T>(fileName) : null;
        }

        public T[] SubAssetLoad<T>(string assetName, string fileName) where T : UnityEngine.Object
        {
            return (assetMap.ContainsKey(assetName)) ?
                   assetMap[assetName].bundle.LoadAssetWithSubAssets<T>(fileName) : null;
        }

        public T[] AssetLoadAll<T>(string assetName) where T : UnityEngine.Object
        {
            return (assetMap.ContainsKey(assetName)) ?
                   assetMap[assetName].bundle.LoadAllAssets<T>() : null;
        }

        // アセットを読み込む
        public void AssetLoadAsync<T>(string assetName, string fileName, Action<T> onLoad) where T : UnityEngine.Object
        {
            // The first step runs here and retains the entry before any yield, so a Close
            // requested later in the same frame waits for this load.
            if (assetMap.ContainsKey(assetName))
            {
                var load = LoadAsync(assetMap[assetName], fileName, onLoad);
                if (load.MoveNext())
                {
                    loadAssets.Add(load);
                }
            }
            else
            {
                // The callback runs at once with null when the bundle is not open.
                onLoad(null);
            }
        }

        // アセットを読み込む
        public void SubAssetLoadAsync<T>(string assetName, string fileName, Action<T[]> onLoad) where T : UnityEngine.Object
        {
            if (assetMap.ContainsKey(assetName))
            {
                var load = LoadSubAssetAsync(assetMap[assetName], fileName, onLoad);
                if (load.MoveNext())
                {
                    loadAssets.Add(load);
                }
            }
            else
            {
                onLoad(null);
            }
        }

        // アセットを読み込む
        public void AssetLoadAllAsync<T>(string assetName, Action<T[]> onLoad) where T : UnityEngine.Object
        {
            if (assetMap.ContainsKey(assetName))
            {
                var load = LoadAllAsync(assetMap[assetName], onLoad);
                if (load.MoveNext())
                {
                    loadAssets.Add(load);
                }
            }
            else
            {
                onLoad(null);
            }
        }

        IEnumerator LoadAsync<T>(AssetData data, string fileName, Action<T> onLoad) where T : UnityEngine.Object
        {
            // Retained for the whole load, so Close cannot unload the bundle while the load runs.
            data.Retain();

            while (lockKeys.Contains(data.name))
            {
                yield return null;
            }

            var load = data.bundle.LoadAssetAsync<T>(fileName);
            while (!load.isDone)
            {
                yield return null;
            }

            // Released before the callback, so a Close issued from inside the callback does not
            // wait for this load.
            data.Release();
            // The cast gives null when the asset is missing or of another type.
            onLoad(load.asset as T);
        }

        IEnumerator LoadSubAssetAsync<T>(AssetData data, string fileName, Action<T[]> onLoad) where T : UnityEngine.Object
        {
            data.Retain();

            while (lockKeys.Contains(data.name))
            {
                yield return null;
            }

            var load = data.bundle.LoadAssetWithSubAssetsAsync<T>(fileName);
            while (!load.isDone)
            {
                yield return null;
            }

            data.Release();
            // The untyped allAssets array is copied into a T[] so the callback receives a typed
            // array.
            var assets = new T[load.allAssets.Length];
            load.allAssets.CopyTo(assets, 0);
            onLoad(assets);
        }

        IEnumerator LoadAllAsync<T>(AssetData data, Action<T[]> onLoad) where T : UnityEngine.Object
        {
            data.Retain();

            while (lockKeys.Contains(data.name))
            {
                yield return null;
            }

            var load = data.bundle.LoadAllAssetsAsync<T>();
            while (!load.isDone)
            {
                yield return null;
            }

            data.Release();
            var assets = new T[load.allAssets.Length];
            load.allAssets.CopyTo(assets, 0);
            onLoad(assets);
        }

        // アセットを閉じる
        public void AssetClose(string assetName, bool isAll, Action onFinish)
        {
            // Started with one step, so closing a bundle that has no lock and no pending loads
            // completes before this call returns.
            var close = Close(assetName, isAll, onFinish);
            if (close.MoveNext())
            {
                loadAssets.Add(close);
            }
        }

        IEnumerator Close(string assetName, bool isAll, Action onFinish)
        {
            // Waits first for an open of the same name, so a close issued during a download
            // unloads the bundle once it has been created.
            while (lockKeys.Contains(assetName))
            {
                yield return null;
            }

            AssetData data = null;
            if (assetMap.TryGetValue(assetName, out data))
            {
                // Pending async loads keep the bundle until they have finished.
                while (0 < data.RetainCount)
                {
                    yield return null;
                }

                // Another close of the same package that waited too may have unloaded it already.
                if (assetMap.ContainsKey(data.name) && assetMap[data.name] == data)
                {
                    data.bundle.Unload(isAll);
                    assetMap.Remove(data.name);
                }
            }

            // onFinish runs even when the bundle was never open.
            if (onFinish != null) { onFinish(); }
        }
    }
}
