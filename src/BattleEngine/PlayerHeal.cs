/*
 * Turns a heal rate in points per second into whole Recovery calls as frame time builds up.
 * Healing runs only for a non-main player whose weapon HP is below its maximum; in any other case
 * the time counter is reset. The rate is AutoValue scaled by passive and buff multipliers, then
 * raised by passive and buff additions.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace BattleEngine
{
    public class PlayerHeal
    {
        private ObscuredFloat counter;

        public ObscuredFloat AutoValue { get; private set; }

        public PlayerHeal()
        {

        }

        public PlayerHeal(float value)
        {
            this.AutoValue = value;
        }

        public void AutoHeal(Player player, float delta)
        {
            // A zero or negative base rate turns auto heal off before any roll, HP or skill values
            // are read.
            if (AutoValue <= 0)
            {
                return;
            }

            if (player.Data.Roll.IsMain())
            {
                counter = 0.0f;
                return;
            }

            if (player.Data.Weapon.Data.Hp == player.Data.Weapon.Data.HpMax)
            {
                counter = 0.0f;
                return;
            }
            
            float healValue = AutoValue;
            healValue *= player.PassiveSkillValue(Skill.Parameter.Heal, Skill.MathType.Multiply);
            healValue *= player.BuffSkillValue(Skill.Parameter.Heal, Skill.MathType.Multiply);
            healValue += player.PassiveSkillValue(Skill.Parameter.Heal, Skill.MathType.Addition);
            healValue += player.BuffSkillValue(Skill.Parameter.Heal, Skill.MathType.Addition);
         
            // healSecond is the time per heal point: a final rate of 4 gives 0.25 seconds.
            var healSecond = 1.0f / healValue;

            counter += delta;

            if (counter < healSecond)
            {
                return;
            }

            // Several points can be due in one frame: a counter of 0.6 with healSecond 0.25 gives
            // a skipCount of 2 and leaves 0.1 for the next frame.
            var skipCount = (int)Mathf.FloorToInt(counter / healSecond);
            counter -= healSecond * skipCount;

            player.Recovery(skipCount);
        }
    }
}
