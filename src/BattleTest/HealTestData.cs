/*
 * Serializable partner heal settings for test players: range, math type, LP cost, heal amount and
 * auto-recovery value.
 */
using System;
using BattleEngine;
using UnityEngine;

namespace BattleTest
{
    /// <summary>
    /// パートナーヒールデータ
    /// </summary>
    [Serializable()]
    public class HealTestData
    {
        /// <summary>
        /// name has no initializer, so it starts null.
        /// </summary>
        public string name;
        // 回復範囲
        public BattleEngine.Skill.Range range;
        // 加算方法
        public BattleEngine.Skill.MathType type;
        // 使用LP
        public int healCost = 0;
        // 回復量
        public float healValue = 0;
        // 自動回復値
        public float autoValue = 0;
    }
}
