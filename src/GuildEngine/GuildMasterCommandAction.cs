/*
 * Guild node-canvas action for the guild settings screen: OnExecute turns on the header with a
 * fixed label, shows and sets up MasterCommandUI and sets header tips; OnStop deactivates only the
 * command root.
 */
using Nordatro;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildMasterCommandAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.GeneralUI.HeaderEnable(true);
            manager.GeneralUI.SetHeader("ギルド設定");
            manager.MasterCommandUI.RootActive(true);
            manager.MasterCommandUI.Setup();
            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(ui =>
                ui.HeaderText.SetTips(Nordatro.Data.HeaderTips.GuildSetting));
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.MasterCommandUI.RootActive(false);
        }
    }
}
