/*
 * Guild node-canvas action for the emblem reinforcement screen. OnExecute shows the emblem root,
 * shifts the drag canvas, builds the emblem view and a finish action, and turns on the shared
 * GeneralUI header, character animation, fade-out, background, voice and camera widget, plus
 * header tips. OnStop switches those GeneralUI features back off, destroys GeneralUI content and
 * returns the drag canvas to (-31, -417.1).
 */
using Nordatro;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildEmblemAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.EmblemUI.RootActive(true);
            manager.DragCanvasUI.SetRectTop(-132f, -619.1f);
            manager.EmblemUI.Create();
            manager.GeneralUI.CreateFinishAction(106f);
            manager.GeneralUI.HeaderEnable(true);
            manager.GeneralUI.SetHeader("エンブレム強化");
            manager.GeneralUI.CharacterAnimationEnable(true);
            manager.GeneralUI.CharacterFadeoutEnable(true);
            manager.GeneralUI.BgEnable(true);
            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(ui =>
                ui.HeaderText.SetTips(Nordatro.Data.HeaderTips.GuildReinforce));
            manager.GeneralUI.PlayVoice();
            manager.GeneralUI.CameraWidgetEnable(true);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.GeneralUI.HeaderEnable(false);
            manager.GeneralUI.CameraWidgetEnable(false);
            manager.EmblemUI.RootActive(false);
            manager.GeneralUI.Destroy();
            manager.GeneralUI.StopVoice();
            manager.GeneralUI.BgEnable(false);
            // OnExecute does not set AnimationEnable, but it is cleared here so GeneralUI
            // animation is off for the next screen.
            manager.GeneralUI.AnimationEnable = false;
            manager.GeneralUI.CharacterAnimationEnable(false);
            manager.GeneralUI.CharacterFadeoutEnable(false);
            manager.DragCanvasUI.SetRectTop(-31f, -417.1f);
        }
    }
}
