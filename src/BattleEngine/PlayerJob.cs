/*
 * Holds a player's job abilities, passive skill list, level and maximum level, all fixed at
 * construction. The second constructor chains to the first and only adds Name.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class PlayerJob
    {
        public JobAbilities Abilities { get; private set; }

        public PassiveSkillList Skills { get; private set; }

        /// <summary>
        /// PlayerWait scales recovery by Level / 100 + 1, so level 50 gives a factor of 1.5.
        /// </summary>
        public ObscuredInt Level { get; private set; }

        public ObscuredInt MaxLevel { get; private set; }

        public PlayerJob()
        { }

        public PlayerJob(
            JobAbilities abilities, PassiveSkillList skills, int level, int maxLevel)
        {
            this.Abilities = abilities;
            this.Skills = skills;
            this.Level = level;
            this.MaxLevel = maxLevel;
        }

        public PlayerJob(
            JobAbilities abilities, PassiveSkillList skills, int level, int maxLevel, string name)
            : this(abilities, skills, level, maxLevel)
        {
            this.Name = name;
        }

        /// <summary>
        /// The partner's name, shown on the result damage panel.
        /// </summary>
        public string Name { get; private set; }
    }
}
