/*
 * Holds the weapon skills of battle test data as passive skill entries in one serializable list.
 */
using System;
using System.Collections.Generic;

namespace BattleTest
{
    /// <summary>
    /// 武器スキルリスト
    /// </summary>
    [Serializable()]
    public class WeaponSkillsTestData
    {
        public List<PassiveSkillTestData> list = new List<PassiveSkillTestData>();
    }
}
