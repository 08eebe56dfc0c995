/*
 * Node canvas action task for the formation menu. When executed, it tells the scene that loading
 * has finished, shows the menu UI root, enables its animation and disables its standby animation.
 * Its update and stop hooks do nothing.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace FormationMenuEngine
{
	[Category("FormationMenu")]
	public class FormationMenuMenuAction : ActionTask
	{
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<FormationMenuScene>.Instance.LoadFinish();
            SingletonMonoBehaviour<FormationMenuManager>.Instance.MenuUI.RootActive(true);
            SingletonMonoBehaviour<FormationMenuManager>.Instance.MenuUI.AnimationEnable(true);
            SingletonMonoBehaviour<FormationMenuManager>.Instance.MenuUI.StandbyAnimationEnable(false);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
        }
    }
}
