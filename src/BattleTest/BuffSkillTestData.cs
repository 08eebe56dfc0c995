using System;
using BattleEngine;
using UnityEngine;

namespace BattleTest
{
    /// <summary>
    /// バフスキルデータ
    /// </summary>
    [Serializable()]
    public class BuffSkillTestData
    {
        // バフスキル適用対象
        public BattleEngine.Skill.Target target;
        // バフスキルレンジ
        public BattleEngine.Skill.Range range;
        // バフスキル加算方式
        public BattleEngine.Skill.MathType mathType;
        // バフスキル適用パラメーター
        public BattleEngine.Skill.Parameter parameter;
        // バフスキル持続時間
        public BattleEngine.Skill.Duration duration;
        // バフスキル乗算値
        public float parameterValue = 0.0f;
        // バフスキル持続値
        public float durationValue = 0.0f;
        // エフェクトID
        public int effectId = 0;
    }
}
