/*
 * Holds the buff (blaze) skills of battle test data as one serializable list that starts empty.
 */
using System;
using System.Collections.Generic;

namespace BattleTest
{
    /// <summary>
    /// バフスキルリスト (ブレイズスキル)
    /// </summary>
    [Serializable()]
    public class BuffSkillListTestData
    {
        public List<BuffSkillTestData> list = new List<BuffSkillTestData>();
    }
}
