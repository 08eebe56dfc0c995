/*
 * NodeCanvas condition whose own check never passes. It reports true through YieldReturn only when
 * a custom event arrives whose name equals the chosen SceneSendKey's enum name; for example, the
 * WeaponList key matches an event named "WeaponList".
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using PartyEngine;

namespace PartyEngine
{
    [Task.EventReceiver( "OnCustomEvent" )]
    [Category( "Party" )]
    public class PartySceneCondition : ConditionTask
    {
        [UnityEngine.SerializeField]
        public PartyScene.SceneSendKey sendKey;

        protected override string info
        {
            get
            {
                return "[" + sendKey.ToString() + "]";
            }
        }
        protected override bool OnCheck()
        {
            return false;
        }

        public void OnCustomEvent( EventData receivedEvent )
        {
            if( receivedEvent.name == sendKey.ToString() )
            {
                YieldReturn( true );
            }
        }
    }
}
