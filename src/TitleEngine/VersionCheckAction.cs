/*
 * Resets the title screen, checks the app version with the server and, unless an update is
 * required, preloads the title voice and music. Init hides the title elements and copies the
 * stored UUID into LoginState, choosing fixed or reset volumes by whether that key is empty. Setup
 * runs as an enumerator stepped once per frame from OnUpdate. It also stores the voice asset id
 * that TitleCallAction later plays from.
 */
namespace TitleEngine
{
    using System.Collections;
    using UnityEngine;

    public class VersionCheckAction : TitleActionTask
    {
        protected override string info
        {
            get
            {
                return "Version";
            }
        }

        protected override void OnExecute()
        {
            // Init runs before the loading display is shown and before Setup is created, so
            // LoginState.UniqueKey is already set when Setup starts.
            this.Init();
            Nordatro.SceneFront.TryShowLoading(true, false);
            this.setup = this.Setup();
        }

        protected override void OnUpdate()
        {
            if (this.setup != null && !this.setup.MoveNext())
            {
                this.setup = null;
            }
            if (this.setup == null)
            {
                base.EndAction();
            }
        }

        public void Init()
        {
            TitleScene.Title.Background.SetActive(false);
            TitleScene.Title.MagicCircle.SetActive(false);
            TitleScene.Title.CompanyLogo.SetActive(false);
            TitleScene.Title.GameLogo.SetActive(false);
            TitleScene.Title.GameStart.SetActive(false);
            TitleScene.Title.DeviceChangeFinish.gameObject.SetActive(false);
            // SceneFront.Init is skipped when no singleton instance exists.
            Nordatro.SceneFront sceneFront = BattleEngine.SingletonMonoBehaviour<Nordatro.SceneFront>.Instance;
            if (null != sceneFront)
            {
                sceneFront.Init();
            }
            this.LoginState.UniqueKey = Nordatro.PersonalData.UUID;
            if (null != Nordatro.AudioManager.Instance)
            {
                // An empty key gets fixed volumes of BGM 0.5, voice 1.0 and SE 0.58; any other key
                // resets all three, and nothing changes when there is no AudioManager instance.
                if (string.IsNullOrEmpty(this.LoginState.UniqueKey))
                {
                    Nordatro.AudioManager.SetVolumeBGM(0.5f);
                    Nordatro.AudioManager.SetVolumeVoice(1.0f);
                    Nordatro.AudioManager.SetVolumeSE(0.58f);
                }
                else
                {
                    Nordatro.AudioManager.ResetVolumeBGM();
                    Nordatro.AudioManager.ResetVolumeVoice();
                    Nordatro.AudioManager.ResetVolumeSE();
                }
            }
        }

        private IEnumerator Setup()
        {
            IEnumerator titleSet = TitleScene.Title.Setup();
            while (titleSet.MoveNext())
            {
                yield return null;
            }
            string appVersion = AppVersion.VersionName;
            string userCode = Nordatro.PersonalData.UserCode;
            TitleScene.Front.SetAppVersion(appVersion);
            TitleScene.Front.SetUserCode(userCode);
            // Cleared here and set back to true by LoginSessionAction after a successful login.
            Nordatro.AppToken.TokenSend = false;
            // True while the request is pending, the reverse of the flags elsewhere that turn true
            // on completion.
            bool isApi = true;
            Model.VersionCheckResult version = null;
            ApiCall.CheckVersion(AppVersion.VersionName, delegate (Model.VersionCheckResult res)
            {
                version = res;
                isApi = false;
                AppVersion.VersionChecked();
            });
            while (isApi)
            {
                yield return null;
            }
            // A reported new version repoints the API and asset base URLs before any later
            // request, including login.
            if (version.new_version)
            {
                MakenConfig.Api.URL = "https://review-api.example";
                MakenConfig.Asset.URL = "https://test-assets.example";
            }
            // A required update shows the update prompt and stops early; OnUpdate still calls
            // EndAction, and VoiceAssetId is left unset.
            if (version.need_update)
            {
                Nordatro.SceneFront.TryShowUpdateVersion();
                Nordatro.SceneFront.TryShowLoading(false, true);
                yield break;
            }
            // Defaults to 2001; a positive assistant weapon id replaces it with the character id
            // parsed from that weapon, so weapon id 0 keeps 2001.
            int assetId = 2001;
            int weaponId = Nordatro.GameData.AssistantWeaponId;
            if (0 < weaponId)
            {
                assetId = Nordatro.AudioManager.ParseCharacterId(weaponId);
            }
            // Voice clips 2 and 1 are the two that TitleCallAction plays, and BGM 1001 is the
            // track it starts after the logo.
            IEnumerator loadVoice = Nordatro.AudioManager.LoadVoice(assetId, new int[]
            {
                2,
                1
            });
            while (loadVoice.MoveNext())
            {
                yield return null;
            }
            IEnumerator loadBGM = Nordatro.AudioManager.LoadBGM(1001);
            while (loadBGM.MoveNext())
            {
                yield return null;
            }
            // Set only after both loads complete.
            this.LoginState.VoiceAssetId = assetId;
            yield break;
        }

        private IEnumerator setup;
    }
}
