/*
 * Shows the terms-of-use dialog when login reported a newer agreement version than the saved one,
 * waits for the player to close it, then saves that version.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Nordatro;

namespace TitleEngine {
    public class ActionUserPolicy : TitleActionTask {
        [BlackboardOnly]
        public BBParameter<int> agreementVersion;

        private IEnumerator userPolicy;

        protected override string info {
            get { return "UserPolicy"; }
        }

        protected override void OnExecute() {
            this.userPolicy = UserPolicy();
        }

        protected override void OnUpdate() {
            if (this.userPolicy != null && !this.userPolicy.MoveNext()) {
            	this.userPolicy = null;
            }
            if (this.userPolicy == null) {
                this.EndAction();
            }
        }

        private IEnumerator UserPolicy() {
            // 利用規約のバージョンが更新されているか
            var newVersion = agreementVersion.value;
            var oldVersion = GameData.UserPolicyVersion;
            // E.g. new 3 against saved 3 skips the dialog; new 3 against saved 0 shows it with
            // update false, against saved 2 with update true.
            if (newVersion <= oldVersion) yield break;

            var update = 0 < oldVersion;

            // 利用規約を表示
            TitleScene.Front.UserPolicy.SetActive(true, update);

            // The version is saved only after the dialog closes, so quitting while it is open
            // shows it again next time.
            while (TitleScene.Front.UserPolicy.IsActive) {
                yield return null;
            }

            // 利用規約を保存
            GameData.UserPolicyVersion = newVersion;
        }
    }
}
