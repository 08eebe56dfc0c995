/*
 * Pairs a condition kind and its integer value with a clip name, all set only in the constructor
 * and read-only afterward.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class BGState
    {
        /// <summary>
        /// None is the first member, so it is the default value of ConditionType.
        /// </summary>
        public enum ConditionType
        {
            None,
            WaveNumber,
            BattleSecret,
            EnemyHpRate,
            EnemyLife,
            EnemyBreak,
            EnemyCount,
            TimeCount,
            TimeLeft,
        }

        public BGState(ConditionType condition, int conditionValue, string clipName)
        {
            this.Condition = condition;
            this.ConditionValue = conditionValue;
            this.ClipName = clipName;
        }
        public ConditionType Condition { get; private set; }
        public ObscuredInt ConditionValue { get; private set; }
        public ObscuredString ClipName { get; private set; }
    }
}
