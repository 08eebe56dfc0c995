/*
 * Serializable blaze settings for test players: a buff skill list, level, range, gauge boost, LP
 * cost and hit count text.
 */
using System;
using BattleEngine;
using UnityEngine;

namespace BattleTest
{
    /// <summary>
    /// ブレイズデータ
    /// </summary>
    [Serializable()]
    public class BlazeTestData
    {
        // ブレイズスキル
        public BuffSkillListTestData skills;

        /// <summary>
        /// name and hits have no initializers, so both start null.
        /// </summary>
        public string name;
        // ブレイズLv
        public int level = 0;
        // 効果範囲
        public BattleEngine.Skill.Range range;
        // ブレイズゲージブースト値
        public int boost = 0;
        // LP消費
        public int cost = 0;
        // ヒット数
        public string hits;
    }
}
