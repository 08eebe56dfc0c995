/*
 * Turns friend actions on or off according to isHelp, and finishes in the same frame it starts.
 */
namespace BattleEngine.Task.Scene
{
    
    public class ActionFriend : BattleActionTask
    {
        public bool isHelp;

        protected override string info { get { return "Friend [" + ( isHelp ? "Start" : "End" ) + "]"; } }

        protected override void OnExecute()
        {
            BattleManager.FriendState.IsActionEnable = isHelp;
            EndAction();
        }
    }
}
