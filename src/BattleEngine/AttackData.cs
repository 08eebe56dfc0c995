/*
 * Carries one attack between a player and an enemy, together with a new HitLog into which that
 * attack's hits are recorded.
 */
namespace BattleEngine
{
    public class AttackData
    {
        public AttackData(Player player, Enemy enemy)
        {
            Player = player;
            Enemy = enemy;
            HitLog = new HitLog();
            HitLog.WeaponId = player.Data.Weapon.Data.Id;
            HitLog.EnemyId = enemy.Data.WaveEnemyId;
        }

        /// <summary>
        /// Used for an enemy AI action. Action is set here, but the log's WeaponId and EnemyId keep
        /// their default values.
        /// </summary>
        public AttackData(Player player, Enemy enemy, EnemyAIAction action)
        {
            Player = player;
            Enemy = enemy;
            Action = action;
            HitLog = new HitLog();
        }

        public HitLog HitLog { get; private set; }
        public Player Player { get; private set; }
        public Enemy Enemy { get; private set; }
        public EnemyAIAction Action { get; private set; }
        public bool PlayedBreakEffect { get; set; }
    }
}
