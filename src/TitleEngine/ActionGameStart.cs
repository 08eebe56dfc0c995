/*
 * Shows the game-start UI and enables the device-change start button only when GameData.IsTutee is
 * true, disabling it otherwise.
 */
using UnityEngine;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Nordatro;

namespace TitleEngine {
    public class ActionGameStart : TitleActionTask {
        protected override string info {
            get { return "GameStart"; }
        }

        protected override void OnExecute() {
            // The start object is shown in both cases; only the button state differs.
            TitleScene.Title.GameStart.SetActive(true);
            if (GameData.IsTutee) {
                SingletonMonoBehaviour<TitleScene>.Instance.DeviceChange.StartButtonEnable(true);
            }
            else {
                SingletonMonoBehaviour<TitleScene>.Instance.DeviceChange.StartButtonEnable(false);
            }
        }
    }
}
