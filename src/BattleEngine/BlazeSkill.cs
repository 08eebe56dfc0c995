/*
 * Records the numbers the shared battle data returns when buff skills are added, then reads the
 * skills back through them to pick out the instant ones by target and parameter.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;

namespace BattleEngine
{
    public class BlazeSkill
    {
        static Func<int,BuffSkillData>
        cut = (num) => BattleManager.Data.BuffSkill[num];

        List<int> numbers = new List<int>();

        public BlazeSkill() {}

        public void Add(BuffSkillData skill)
        {
            // Keeps only the number the store returns, not the skill object.
            this.numbers.Add(BattleManager.Data.BuffSkill.Add(skill));
        }

        public IEnumerable<BuffSkillData> SelectList
        {
            get
            {
                // Lazy, so each enumeration looks every number up in the store again.
                return this.numbers.Select(BlazeSkill.cut);
            }
        }
        public IEnumerable<BuffSkillData> InstantSkill(Skill.Target target,Skill.Parameter parameter)
        {
            return SelectList.Where(
                skill =>
                skill.Target == target
                && skill.Parameter == parameter
                && skill.Duration == Skill.Duration.Instant
            );
        }
    }
}
