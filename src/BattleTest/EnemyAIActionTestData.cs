/*
 * Serializable record for one enemy AI action in the test behavior asset. Setup sorts these by
 * number and groups consecutive ones sharing condition and conditionValue; a buffSkill whose
 * target is None counts as no buff.
 */
using BattleEngine;
using System;
using EnemyAI = BattleEngine.EnemyAI;

namespace BattleTest
{
    [Serializable]
    public class EnemyAIActionTestData
    {
        public int number;
        public EnemyAI.ConditionType condition;
        public int conditionValue;
        public int nextNumber;
        public int probability;
        public string name;
        public float attackRate;
        public int attackHit;
        public int effectId;
        public string motion;
        public EnemyAI.SkillType skillType;
        public int skillValue;
        public BuffSkillTestData buffSkill = new BuffSkillTestData();
    }
}
