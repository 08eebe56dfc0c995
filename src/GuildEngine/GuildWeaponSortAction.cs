/*
 * Action task that tweens the weapon sort panel in when it starts and tweens the panel back out
 * when it stops.
 */
using Nordatro;
using UnityEngine;
using Global;
using LegacyNodeCanvas;
using Menu;

namespace GuildEngine
{
    [Category("Guild")]
    public class GuildWeaponSortAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.WeaponSortUI.TweenOn();
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.WeaponSortUI.TweenOff();
        }
    }
}
