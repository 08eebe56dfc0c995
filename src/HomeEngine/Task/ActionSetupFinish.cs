/*
 * A setup step that starts the user's home BGM and re-enables the girl voice that ActionSetView
 * turned off. It then hides the loading screen and ends within the same call.
 */
using Nordatro;
using Menu;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    public class ActionSetupFinish : HomeSetupTask
    {
        protected override string info
        {
            get { return "Finish"; }
        }

        protected override void OnExecute()
        {
            SoundController.PlayBGM(UserManager.homeBgmId);
            HomeScene.GirlVoiceEnable(true);
            SceneFront.TryShowLoading(false, true);
            EndAction();
        }
    }
}
