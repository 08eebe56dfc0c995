/*
 * Entering the show state clears the last result ids, so EquipExcept spawns its effect only for a
 * newer result.
 */
using UnityEngine;
using Nordatro;
using NodeCanvas.Framework;

namespace Supply.Task
{
    public class ActionShow : SupplyActionTask
    {
        protected override string info
        {
            get { return "Show"; }
        }

        protected override void OnExecute()
        {
            SupplyManager.Data.ClearResult();
        }
    }
}
