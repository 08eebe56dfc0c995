/*
 * Action task for the supply weapon select state. Its execute, update and stop hooks are all
 * empty, so entering this state changes nothing in the scene.
 */
using Nordatro;
using UnityEngine;
using Global;
using LegacyNodeCanvas;
using Menu;

namespace GuildEngine
{
    [Category("Guild")]
    public class GuildSupplyWeaponSelectAction : ActionTask
    {
        protected override void OnExecute()
        {
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
        }
    }
}
