/*
 * An action that plays the mission BGM, finishes loading and enables the home scene. Each frame it
 * forwards HomeScene.PageType to the matching event for the quest menu, quest select, multi entry
 * or multi recruit page. Leaving the state hides the loading screen and resets the page type to
 * HomeTop.
 */
using HomeEngine.UI;
using Nordatro;
using Menu;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    public class ActionRedirect : HomeActionTask
    {
        protected override string info
        {
            get { return "Redirect"; }
        }

        protected override void OnExecute()
        {
            SoundController.PlayBGM(Nordatro.Sound.BGM.Mission);
            HomeScene.Instance.LoadFinish();
            HomeScene.Instance.SetEnable(true);
        }

        protected override void OnUpdate()
        {
            // Any other page type sends nothing, and the action keeps waiting; a matching event is
            // resent every frame until a transition stops the action.
            if(HomeScene.PageType == HomeScene.Type.QuestMenu) {
                HomeScene.State.SendEvent(HomeSendKey.QuestMenu);
            }
            if(HomeScene.PageType == HomeScene.Type.QuestSelect) {
                HomeScene.State.SendEvent(HomeSendKey.QuestSelect);
            }
            if(HomeScene.PageType == HomeScene.Type.MultiEntry) {
                HomeScene.State.SendEvent(HomeSendKey.MultiEntry);
            }
            if(HomeScene.PageType == HomeScene.Type.MultiRecruit) {
                HomeScene.State.SendEvent(HomeSendKey.MultiRecruit);
            }
        }

        protected override void OnStop()
        {
            SceneFront.TryShowLoading(false, true);
            // With the page type reset, a later Standby pass sends HomeTop instead of Redirect.
            HomeScene.PageType = HomeScene.Type.HomeTop;
        }
    }
}
