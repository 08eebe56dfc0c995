/*
 * Tells the current wave's strike troop that time is over, then ends the action at once.
 */
namespace BattleEngine.Task.TimeLimit
{
    public class ActionEnemyStop : TimeLimitActionTask
    {
        /// <summary>実行</summary>
        protected override void OnExecute()
        {
            var data = BattleManager.Data;
            var wave = data.Wave;
            wave.StrikeTroop.TimeOver();

            EndAction();
        }
    }
}
