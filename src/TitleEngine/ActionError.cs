/*
 * Handles a login failure: hides the loading indicator and, when ActionLogin stored a TakenOver
 * error, opens the device-change screen with the player's user code.
 */
using UnityEngine;
using System;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Nordatro;

namespace TitleEngine {
    public class ActionError : TitleActionTask {
        [BlackboardOnly]
        public BBParameter<string> loginError;

        protected override string info {
            get { return "Error"; }
        }

        protected override void OnExecute() {
            SceneFront.TryShowLoading(false, true);

            // Any other error text only hides the loading indicator.
            if (loginError.value.Contains("TakenOver")) {
                TitleScene.Title.DeviceChangeFinish.Setup(PersonalData.UserCode);
                TitleScene.Title.DeviceChangeFinish.gameObject.SetActive(true);
                SingletonMonoBehaviour<TitleScene>.Instance.DeviceChange.ReceiverEnable(true);
            }
        }
    }
}
