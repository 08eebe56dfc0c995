/*
 * Calls TimeOver on the battle data's players, then ends the action at once.
 */
namespace BattleEngine.Task.TimeLimit
{
    public class ActionPlayerStop : TimeLimitActionTask
    {
        /// <summary>実行</summary>
        protected override void OnExecute()
        {
            var data = BattleManager.Data;
            data.Players.TimeOver();

            EndAction();
        }
    }
}
