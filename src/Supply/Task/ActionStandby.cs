/*
 * Resting state: hides the UI, resets the flag, the model and the assets, then waits until a load
 * is requested.
 */
using UnityEngine;
using Nordatro;
using NodeCanvas.Framework;

namespace Supply.Task
{
    public class ActionStandby : SupplyActionTask
    {
        protected override string info
        {
            get { return "Standby"; }
        }

        protected override void OnExecute()
        {
            SupplyManager.UI.SetActive(false);
            SupplyManager.UI.Menu.SetActive(false);
            SupplyManager.UI.Deck.SetActive(false);
            SupplyManager.State.Clear();
            SupplyManager.Data.Clear();
            SupplyManager.Asset.Clear();
        }

        /// <summary>
        /// Only the canvas and its camera come back here; the menu and deck list stay hidden until
        /// ActionLoad finishes.
        /// </summary>
        protected override void OnStop()
        {
            SupplyManager.UI.SetActive(true);
        }

        protected override void OnUpdate()
        {
            if (SupplyManager.Scene.IsLoad) EndAction();
        }
    }
}
