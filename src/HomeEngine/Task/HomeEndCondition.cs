/*
 * A condition that is always false in Standby. Otherwise it is true only when the home scene is
 * neither enabled nor loading; for example, IsEnable false and IsLoad false gives true, while
 * either flag true gives false.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    [Category("Maken/Home")]
    public class HomeEndCondition : ConditionTask
    {
        protected HomeState state;

        protected override string info
        {
            get { return "Active？"; }
        }

        protected override string OnInit()
        {
            state = ownerSystem.agent.GetComponent<HomeState>();
            return null;
        }

        protected override bool OnCheck()
        {
            if(state.IsStandby) {
                return false;
            }
            return !(HomeScene.Instance.IsEnable || HomeScene.Instance.IsLoad);
        }
    }
}
