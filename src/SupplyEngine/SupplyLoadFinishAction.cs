/*
 * Graph action that lowers the frame rate to 20. On every update in which the supply scene manager
 * reports IsLoadFinish, it calls SupplyMaker.LoadMydata.
 */
using UnityEngine;

using Nordatro;
using Menu;
using Model;


namespace SupplyEngine
{
    [ParadoxNotion.Design.Category("Supply")]
    public class SupplyLoadFinishAction : NodeCanvas.Framework.ActionTask
    {
        protected override void OnExecute()
        {
            Setting.SetFPS(20);
        }

        protected override void OnUpdate()
        {
            SingletonMonoBehaviour<SupplySceneManager>.TryAction(manager =>
            {
                if (manager.IsLoadFinish)
                {
                    // Runs on each update while the flag holds, not just once.
                    SingletonMonoBehaviour<SupplyMaker>.Instance.LoadMydata();
                }
            });
        }

        protected override void OnStop()
        {
        }
    }
}
