/*
 * Shows the game start element and enables the device change start button only when GameData marks
 * the player as a tutee, disabling it otherwise.
 */
namespace TitleEngine
{
    using UnityEngine;

    public class TitleGameStartAction : TitleActionTask
    {
        protected override string info
        {
            get
            {
                return "Start";
            }
        }

        protected override void OnExecute()
        {
            TitleScene.Title.GameStart.SetActive(true);
            if (Nordatro.GameData.IsTutee)
            {
                Nordatro.SingletonMonoBehaviour<TitleScene>.Instance.DeviceChange.StartButtonEnable(true);
            }
            else
            {
                Nordatro.SingletonMonoBehaviour<TitleScene>.Instance.DeviceChange.StartButtonEnable(false);
            }
        }
    }
}
