/*
 * Logs in with the stored UUID and device details, then either stores the session results and ends
 * with success, or writes the error reason to the blackboard and ends with failure. Unlike the
 * other title tasks, OnUpdate never ends the action; Session does so itself in both branches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Model;
using Nordatro;
using Menu;

namespace TitleEngine {
    public class ActionLogin : TitleActionTask {
        [BlackboardOnly]
        public BBParameter<string> loginError;

        [BlackboardOnly]
        public BBParameter<int> agreementVersion;

        private IEnumerator session;

        protected override string info {
            get { return "Login"; }
        }

        protected override void OnExecute() {
            // Clearing the error first keeps a reason from an earlier attempt from reaching
            // ActionError.
            this.loginError.value = null;
            this.session = Session();
        }

        protected override void OnUpdate() {
            if (this.session != null && !this.session.MoveNext()) {
                this.session = null;
            }
        }

        private IEnumerator Session() {
            // LoginResultを受け取る
            LoginResult login = null;
            ApiCall.Login(PersonalData.UUID, SystemInfo.deviceModel, SystemInfo.operatingSystem, AppVersion.VersionName, result => login = result);
            // Waits a frame at a time until the callback stores a non-null result; a null or empty
            // error_reason then means success.
            while (login == null) {
                yield return null;
            }

            // エラーがあるか
            if (string.IsNullOrEmpty(login.error_reason)) {

                // 利用規約のバージョン
                agreementVersion.value = login.agreement_version;

                // ユーザーコードをプレイヤーデータへ保存
                PersonalData.UserCode = login.user_code;

                // ゲーム進行データをセット
                GameData.ScenarioVersion = login.scenario_version;

                GameData.ShowSerialCode = login.show_serial;

                // ログインデータをセット
                TitleScene.Data.SetLoginResult(login);

                // APNSトークン送信許可
                AppToken.TokenSend = true;

                // シリアルコードを開く
                SingletonMonoBehaviour<CustomUrlScheme>.TryAction(urlScheme => {
                    // Serial-code URL handling is enabled and started only after a successful
                    // login.
                    urlScheme.CheckEnable(true);
                    urlScheme.CheckStart();
                });

                this.EndAction(true);
            }
            else {
                // This reason is what ActionError searches for TakenOver.
                this.loginError.value = login.error_reason;
                this.EndAction(false);
            }
        }
    }
}
