/*
 * Holds the mastery skills of battle test data as passive skill entries in one serializable list.
 */
using System;
using System.Collections.Generic;

namespace BattleTest
{
    /// <summary>
    /// 習熟スキルリスト
    /// </summary>
    [Serializable()]
    public class JobSkillsTestData
    {
        public List<PassiveSkillTestData> list = new List<PassiveSkillTestData>();
    }
}
