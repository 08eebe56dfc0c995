/*
 * Base class for friend action tasks; it caches the agent's FriendState at init and sends friend
 * events as the enum name string that ConditionEvent compares against.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Friend
{
    [Category("BattleEngine/Friend")]
    public abstract class FriendActionTask : ActionTask
    {
        protected FriendState state;
        protected override string OnInit()
        {
            state = ownerSystem.agent.GetComponent<FriendState>();
            return null;
        }
        public void SendEvent(FriendSendKey key)
        {
            SendEvent(key.ToString());
        }
    }
}
