/*
 * Registers a new user only when no UUID is stored, using a freshly generated GUID, and saves it
 * as the UUID and resets the tutorial only after a non-null response; with a UUID already present
 * the task ends on its first update.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Model;
using Nordatro;

namespace TitleEngine {
    public class ActionRegister : TitleActionTask {
        private IEnumerator register;

        protected override string info {
            get { return "Register"; }
        }

        protected override void OnExecute() {
            // ユーザーIDがあるか
            if (string.IsNullOrEmpty(PersonalData.UUID)) {
                this.register = Register();
            }
        }

        protected override void OnUpdate() {
            if (this.register != null && !this.register.MoveNext()) {
                this.register = null;
            }
            if (this.register == null) {
                this.EndAction();
            }
        }

        private IEnumerator Register() {
            // Format "N" gives 32 hex digits with no hyphens.
            var guid = Guid.NewGuid().ToString("N");

            var isResist = false;
            var isDone = false;
            ApiCall.Register(guid, res => {
                if (res != null) {
                    isResist = true;
                }
                isDone = true;
            });
            // A null response leaves isResist false, so a failed register ends without setting the
            // user ID.
            while (!isDone) {
                yield return null;
            }
            // On a null response the UUID stays empty, so the next ActionStartup run still treats
            // the game as a first launch and applies default volumes.
            if (!isResist) {
                yield break;
            }

            // ユーザーIDをセット
            PersonalData.UUID = guid;

            // チュートリアルを初期化
            Tutorial.TutorialManager.Init();
        }
    }
}
