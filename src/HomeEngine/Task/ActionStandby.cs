/*
 * An action that hides the home canvas and bonus and resets the girl and banner slides. Once
 * HomeScene reports IsLoad, it sets 30 FPS and sends HomeTop if the page type is HomeTop, or
 * Redirect for any other page. OnStop reactivates the canvas when the state is left.
 */
using HomeEngine.UI;
using Nordatro;
using Menu;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using SmoothMoves;

namespace HomeEngine.Task
{
    public class ActionStandby : HomeActionTask
    {
        protected override string info
        {
            get { return "Standby"; }
        }

        protected override void OnExecute()
        {
            HomeScene.Canvas.Top.Girl.Reset();
            HomeScene.Canvas.Top.DragBanner.Clear();
            HomeScene.Canvas.SetActive(false);
            HomeScene.Bonus.SetActive(false);
        }

        protected override void OnUpdate()
        {
            // The event is resent every frame until the resulting transition stops this action.
            if(HomeScene.Instance.IsLoad) {
                Setting.SetFPS(30);
                switch(HomeScene.PageType) {
                    case HomeScene.Type.HomeTop: HomeScene.State.SendEvent(HomeSendKey.HomeTop); break;
                    default: HomeScene.State.SendEvent(HomeSendKey.Redirect); break;
                }
            }
        }

        protected override void OnStop()
        {
            HomeScene.Canvas.SetActive(true);
        }
    }
}
