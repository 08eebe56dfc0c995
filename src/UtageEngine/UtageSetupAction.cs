/*
 * Node-canvas action that makes the scenario data ready before the engine starts. On entry it sets
 * 30 FPS, runs Setup and creates the StartDownload coroutine, which OnUpdate advances one step per
 * frame. StartDownload fetches and unpacks a new archive when a local file is missing or the
 * server version differs from the stored one. It then decrypts and loads the scenario and setting
 * asset bundles into UtageSceneManager and records the new version. Once the coroutine ends and
 * both assets are set, OnUpdate sends EngineStart every frame.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LegacyNodeCanvas;

using Utage;

namespace UtageEngine
{
    [Category("Utage")]
    public class UtageSetupAction : ActionTask {
        /// <summary>
        /// Server scenario version read in StartDownload; it goes into the download file name and
        /// is saved once loading ends.
        /// </summary>
        private int serverVersion;

        IEnumerator download = null;

        /// <summary>
        /// Read by the do-while in StartDownload; it reflects only the latest attempt's
        /// decompression status.
        /// </summary>
        private bool scenarioDownloadFailed;

        public UtageSetupAction()
        {
        }

        protected override void OnExecute()
		{
            Nordatro.Setting.SetFPS(30);
            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.Setup();

            download = StartDownload();
		}

		/// <summary>
		/// True only when the server version matches the version stored on the device.
		/// </summary>
		private bool VersionCheck(int serverVersion)
        {
            return serverVersion == Nordatro.VersionData.Scenario;
        }

        IEnumerator StartDownload()
        {
            var assetPath = MakenConfig.Asset.Directory;
            var scenarioPath = Path.Combine(assetPath, "scenario.aes");
            var settingPath = Path.Combine(assetPath, "setting.aes");

            serverVersion = Nordatro.GameData.ScenarioVersion;

            var isExistFile =
                File.Exists(scenarioPath) &&
                File.Exists(settingPath);

            var isFileCheckOK = VersionCheck(serverVersion);

            // バージョンが更新されている時 ダウンロードを行う
            if (!isExistFile || !isFileCheckOK)
            {
                // A failed decompression downloads the archive again.
                do
                {
                    // This local shadows the download field; the field stays the outer coroutine
                    // that OnUpdate drives.
                    IEnumerator download = ScenarioDownload();
                    while (download.MoveNext())
                    {
                        yield return null;
                    }
                }
                while (scenarioDownloadFailed);
            }

            IEnumerator scenarioLoad = LoadScenario(scenarioPath);
            while (scenarioLoad.MoveNext())
            {
                yield return null;
            }

            IEnumerator settingLoad = LoadSetting(settingPath);
            while (settingLoad.MoveNext())
            {
                yield return null;
            }

            // Storing the version only after both loads means a run that stops early checks again
            // and downloads again next time.
            if (serverVersion != Nordatro.VersionData.Scenario)
            {
                Nordatro.VersionData.Scenario = serverVersion;
            }
        }

        IEnumerator ScenarioDownload()
        {
            // For example, version 12 fetches scenario-12.cmp from the android folder under the
            // asset URL and saves it locally as scenario.tmp.
            var fileName = string.Format("scenario-{0}.cmp", serverVersion);
            var url = MakenConfig.Asset.URL + "/scenario/android/" + fileName;
            var outPath = Path.Combine(MakenConfig.Asset.Directory, "scenario.tmp");

            bool isApi = true;
            var www = MakenWWW.GetAndGetBytes(url);
            www.Retry(-1);
            // Errors are only logged here, so the wait below ends only after Success has run.
            www.Error(ex => { Debug.LogException(ex); });
            www.Success(bytes =>
            {
                // isApi is cleared only once the write has ended, so decompression never starts
                // while it runs; a failed write (e.g. a full disk) leaves the decompression to fail.
                Nordatro.ThreadAction.Enqueue(() =>
                {
                    try
                    {
                        File.WriteAllBytes(outPath, bytes);
                    }
                    finally
                    {
                        isApi = false;
                    }
                });
            });

            while (isApi == true)
            {
                yield return null;
            }

            // Zero means still pending, so the wait relies on doDecompress7zip returning a nonzero
            // status; negative values count as failure.
            int lzmaStatus = 0;
            Nordatro.ThreadAction.Enqueue(() =>
            {
                lzmaStatus = lzma.doDecompress7zip(outPath, MakenConfig.Asset.Directory, false, false);
                // The temporary archive is deleted after each attempt, whether it worked or not,
                // so a retry downloads it afresh.
                if (File.Exists(outPath))
                {
                    File.Delete(outPath);
                }
            });
            while (lzmaStatus == 0)
            {
                yield return null;
            }
            scenarioDownloadFailed = lzmaStatus < 0;
            if (scenarioDownloadFailed)
            {
                Debug.LogError("Scenario decompression failed: " + lzmaStatus);
            }
        }

        IEnumerator LoadScenario(string path)
        {
            // The decrypted bundle is written to a temp cache file because
            // AssetBundle.CreateFromFile reads from a path; the file is deleted after the asset
            // loads.
            var outFile = Path.Combine(Application.temporaryCachePath, "_scenario.tmp");

            var isLoad = true;
            // Reading, decrypting and writing are queued to ThreadAction, and isLoad is cleared
            // only after the write, which the loop below polls.
            Nordatro.ThreadAction.Enqueue(() =>
            {
                var data = File.ReadAllBytes(path);
                var crypt = new Menu.AesCryptography();
                var decrypted = crypt.Decrypt(data);
                File.WriteAllBytes(outFile, decrypted);
                isLoad = false;
            });

            while (isLoad == true)
            {
                yield return null;
            }

            var manager = Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance;

            AssetBundle bundle = AssetBundle.CreateFromFile(outFile);
            var load = bundle.LoadAssetAsync<AdvScenarioDataExported>("Maken2Utage");
            while (load.isDone == false)
            {
                yield return null;
            }

            manager.ScenarioData = load.asset as AdvScenarioDataExported;

            // Unload(false) frees the bundle but keeps the loaded scenario asset alive for the
            // manager.
            bundle.Unload(false);
            File.Delete(outFile);
        }

        IEnumerator LoadSetting(string path)
        {
            // Same steps as LoadScenario, applied to the setting bundle and its asset.
            var outFile = Path.Combine(Application.temporaryCachePath, "_setting.tmp");

            var isLoad = true;
            Nordatro.ThreadAction.Enqueue(() =>
            {
                var data = File.ReadAllBytes(path);
                var crypt = new Menu.AesCryptography();
                var decrypted = crypt.Decrypt(data);
                File.WriteAllBytes(outFile, decrypted);
                isLoad = false;
            });

            while (isLoad == true)
            {
                yield return null;
            }

            var manager = Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance;
            AssetBundle bundle = AssetBundle.CreateFromFile(outFile);
            var load = bundle.LoadAssetAsync<AdvSettingDataManager>("Maken2Utage Setting");
            while (load.isDone == false)
            {
                yield return null;
            }

            manager.SettingData = load.asset as AdvSettingDataManager;

            bundle.Unload(false);
            File.Delete(outFile);
        }

        protected override void OnUpdate()
		{
            if (download != null)
            {
                var result = download.MoveNext();
                if (!result)
                {
                    download = null;
                }
            }

            if (download == null)
            {
                var utageManager = Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance;
                // Both assets must be set. If either cast returned null, the action stays here
                // without sending the event.
                if (utageManager.ScenarioData != null && utageManager.SettingData != null)
                {
                    utageManager.SendEvent(UtageSceneManager.SceneSendKey.EngineStart);
                }
            }
        }

		protected override void OnStop()
		{
		}
    }
}
