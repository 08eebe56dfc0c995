/*
 * Holds one player's blaze settings, all set once by the constructor, plus a public chain-hit
 * counter. CheckCost compares the cost with the shared blaze count in BattleManager.Data, and
 * ResetHitCount clears the counter.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class PlayerBlaze {
        public string Name { get; private set; }

        public ObscuredInt Level { get; private set; }

        public Skill.Range Range { get; private set; }

        public ObscuredFloat Boost { get; private set; }

        public ObscuredInt[] Hits { get; private set; }

        public ObscuredInt Cost { get; private set; }

        public BlazeSkill Skills { get; private set; }

        /// <summary>
        /// ChainHit is the only member with a public setter; ResetHitCount sets it back to zero.
        /// </summary>
        public int ChainHit { get; set; }

        public PlayerBlaze() {

        }
        
        public PlayerBlaze(
            string name, int level, Skill.Range range, float boost, 
            ObscuredInt[] hits, int cost, BlazeSkill skills) {

            this.Name = name;
            this.Level = level;
            this.Range = range;
            this.Boost = boost;
            this.Hits = hits;
            this.Cost = cost;
            this.Skills = skills;
        }

        /// <summary>
        /// A cost of zero counts as unusable, not as free. Otherwise the cost must be at most the
        /// shared count: cost 3 with count 3 returns true, and with count 2 it returns false.
        /// </summary>
        public bool CheckCost() {
            if(Cost == 0) {
                return false;
            }
            return (Cost <= BattleManager.Data.Blaze.Count);
        }

        public void ResetHitCount() {
            ChainHit = 0;
        }
        
    }
}
