/*
 * A NodeCanvas action that, on each update while the scene's startFlag is false, sends the Standby
 * event unless the scene is already in the "Standby" state.
 */
using Nordatro;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using UnityEngine;

namespace ItemEngine
{
    [Category ("Item")]
    public class ItemStandbyCheckAction : ActionTask 
    {
        protected override void OnExecute (){}
        protected override void OnUpdate ()
        {
            if (!SingletonMonoBehaviour<ItemScene>.Instance.startFlag && SingletonMonoBehaviour<ItemScene>.Instance.CurrentStateName != "Standby") {
                SingletonMonoBehaviour<ItemScene>.Instance.SendEvent (ItemScene.SceneSendKey.Standby);
            }
        }

        protected override void OnStop (){}
    }   
}
