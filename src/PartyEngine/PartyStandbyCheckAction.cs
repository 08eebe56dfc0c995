/*
 * While startFlag is false and the current state is not Standby, sends the Standby event on every
 * update. The task never ends itself, so it keeps checking.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using PartyEngine;

namespace PartyEngine
{
    [Category("Party")]
    public class PartyStandbyCheckAction : ActionTask
    {
        protected override void OnExecute()
        {
        }

        protected override void OnUpdate()
        {
            if (!PartyScene.Instance.startFlag && PartyScene.Instance.CurrentStateName != "Standby")
	        {
                PartyScene.Instance.SendEvent<PartyScene.SceneSendKey>(PartyScene.SceneSendKey.Standby);
	        }
        }

        protected override void OnStop()
        {
        }
    }
}
