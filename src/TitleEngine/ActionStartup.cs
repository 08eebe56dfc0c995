/*
 * Resets the title screen, applies sound volumes and version info, then checks the app version
 * with the server. The task ends only when no update is required; otherwise the update prompt is
 * shown and the action is left running, so the state machine does not advance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Model;
using Nordatro;

namespace TitleEngine {
    public class ActionStartup : TitleActionTask {
        private IEnumerator setup;

        protected override string info {
            get { return "Startup"; }
        }

        protected override void OnExecute() {
            // Init runs before the loading indicator is shown and before the version request
            // begins.
            Init();

            SceneFront.TryShowLoading(true, false);
            this.setup = Setup();
        }

        protected override void OnUpdate() {
            if (this.setup != null && !this.setup.MoveNext()) {
                // OnUpdate only steps the iterator; ending is left to Setup, which skips EndAction
                // on the update path.
                this.setup = null;
            }
        }

        public void Init() {
            TitleScene.Title.Background.SetActive(false);
            TitleScene.Title.MagicCircle.SetActive(false);
            TitleScene.Title.CompanyLogo.SetActive(false);
            TitleScene.Title.GameLogo.SetActive(false);
            TitleScene.Title.GameStart.SetActive(false);
            TitleScene.Title.DeviceChangeFinish.gameObject.SetActive(false);

            var sceneFront = SingletonMonoBehaviour<SceneFront>.Instance;
            if (sceneFront != null) {
                sceneFront.Init();
            }

            // 永続データ無し (初回起動時) なら規定サウンド設定
            if (string.IsNullOrEmpty(PersonalData.UUID)) {
                SoundController.SetVolumeBGM(0.5f, true);
                SoundController.SetVolumeVoice(1f, true);
                SoundController.SetVolumeSE(0.58f, true);
            }
            else {
                // 保存されているゲーム進行データのサウンドデータをセット
                SoundController.SetVolumeBGM(GameData.VolumeBGM, false);
                SoundController.SetVolumeVoice(GameData.VolumeVoice, false);
                SoundController.SetVolumeSE(GameData.VolumeSE, false);
            }

            var version = AppVersion.VersionName;
            var userCode = PersonalData.UserCode;

            TitleScene.Front.SetAppVersion(version);
            TitleScene.Front.SetUserCode(userCode);

            // APNSトークン送信不許可
            AppToken.TokenSend = false;

            // オプション設定をプレイヤーデータへコピー
            Nordatro.Notification.OptionCopyPrefs();
        }

        private IEnumerator Setup() {
            VersionCheckResult version = null;
            ApiCall.CheckVersion(AppVersion.VersionName, res => version = res);
            while (version == null) {
                yield return null;
            }

            // VersionChecked is called as soon as any result arrives, before new_version or
            // need_update is examined.
            AppVersion.VersionChecked();

            if (version.new_version) {
                MakenConfig.Api.URL = "https://api-review.example";
                MakenConfig.Asset.URL = "https://assets-test.example";
                AssetController.VersionUpdate();
            }

            // need_update wins over ending: the update prompt replaces the loading indicator and
            // the iterator stops without EndAction.
            if (version.need_update) {
                SceneFront.TryShowUpdateVersion();
                SceneFront.TryShowLoading(false, true);
                yield break;
            }

            this.EndAction();
        }
    }
}
