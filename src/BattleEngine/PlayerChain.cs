/*
 * Tracks a player's chain attack count, chain hit count and combo. ConformAtkToHit sets the attack
 * count equal to the hit count so IsAllAtkHit becomes true, and Reset zeroes all three.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class PlayerChain
    {
        public ObscuredInt ChainAtk { get; set; }

        public ObscuredInt ChainHit { get; set; }

        public ObscuredInt Combo { get; set; }

        public PlayerChain()
        {
        }

        public void ConformAtkToHit()
        {
            ChainAtk = ChainHit;
        }

        public bool IsAllAtkHit()
        {
            return ChainAtk <= ChainHit;
        }

        public void Reset()
        {
            ChainAtk = ChainHit = 0;
            Combo = 0;
        }
    }
}
