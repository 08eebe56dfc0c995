/*
 * Runs a player's wait gauge. progress counts whole points up to 100, and the player is waiting
 * while it is below 100. Update adds points only in the wait or standby states, at a rate built
 * from the base recover value, passive and buff speed skills, break state, missing HP, the party's
 * fell-down rate and job level. A mez buff on a non-burnup weapon restarts the gauge and then
 * freezes it. Begin, the Stun overloads and End set progress directly, and RecoveredTime records
 * when the gauge filled, which PlayerList uses to rank next players.
 */
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class PlayerWait
    {
        private ObscuredFloat recover;

        private ObscuredInt progress;

        private ObscuredFloat counter;

        /// <summary>
        /// Seconds until passive values are read again. The constructor's -1 forces a read on the
        /// first counted Update, and after that the values are cached for five seconds of counted
        /// time.
        /// </summary>
        private ObscuredFloat passiveCashTime;

        private ObscuredFloat passiveMultiply;

        private ObscuredFloat passiveBreakMultiply;

        private ObscuredFloat passiveRemHPMultiply;

        private ObscuredFloat passiveFellDownMultiply;

        private ObscuredFloat passiveAddition;

        private ObscuredFloat passiveBreakAddition;

        /// <summary>
        /// Holds the rate from the most recent Update, starting at the base recover value; TimeLeft
        /// uses it to estimate the seconds remaining.
        /// </summary>
        private ObscuredFloat latestRecover;

        private ObscuredFloat mezTimeLeft;

        public ObscuredFloat RecoveredTime { get; set; }

        public float TimeLeft
        {
            get
            {
                // Remaining points are divided by the latest rate, and any mez time is added:
                // progress 60 at 4 points per second with no mez gives 40 / 4 = 10 seconds.
                return ((100 - progress) * (1.0f / latestRecover)) + mezTimeLeft;
            }
        }

        public float ProgressRate
        {
            get
            {
                return (progress / 100.0f);
            }
        }

        public bool IsWait
        {
            get
            {
                return progress < 100;
            }
        }

        public ObscuredBool IsMez { get; private set; }

        public PlayerWait() { }

        /// <summary>
        /// Starts full at progress 100, so the player is not waiting until Begin or a stun lowers
        /// progress.
        /// </summary>
        public PlayerWait(int recover)
        {
            this.recover = recover;
            this.latestRecover = recover;
            this.progress = 100;
            this.passiveCashTime = -1.0f;
            this.mezTimeLeft = 0.0f;
        }

        public void Update(Player player, float delta)
        {
            // While mezzed nothing else runs, so progress neither rises nor ends.
            if (DiagnoseMez(player))
            {
                return;
            }

            // Once full, End runs on every Update. It sets RecoveredTime only while that time is
            // zero, so the first stamp is kept.
            if (!IsWait)
            {
                End();
                return;
            }
            if (player.State.IsWait || player.State.IsStandby)
            {
                counter += delta;

                if (passiveCashTime <= 0)
                {
                    passiveMultiply = player.PassiveSkillValue(Skill.Parameter.Speed, Skill.MathType.Multiply);
                    passiveBreakMultiply = player.PassiveSkillValue(Skill.Parameter.Break_Speed, Skill.MathType.Multiply);
                    passiveRemHPMultiply = player.PassiveSkillValue(Skill.Parameter.RemHP_Speed, Skill.MathType.Multiply);
                    passiveFellDownMultiply = player.PassiveSkillValue(Skill.Parameter.FellDown_Speed, Skill.MathType.Multiply);
                    passiveAddition = player.PassiveSkillValue(Skill.Parameter.Speed, Skill.MathType.Addition);
                    passiveBreakAddition = player.PassiveSkillValue(Skill.Parameter.Break_Speed, Skill.MathType.Addition);

                    passiveCashTime = 5.0f;
                }
                else
                {
                    passiveCashTime -= delta;
                }

                // Buffs are read every frame, while passive values come from the cache.
                float multiply = passiveMultiply * player.BuffSkillValue(Skill.Parameter.Speed, Skill.MathType.Multiply);
                float addition = passiveAddition + player.BuffSkillValue(Skill.Parameter.Speed, Skill.MathType.Addition);

                if (player.Data.Weapon.Data.IsBreak)
                {
                    multiply *= passiveBreakMultiply;
                    addition += passiveBreakAddition;
                }

                // The missing HP fraction (1 - HpRate) scales the rate through
                // BattleMath.VariableSkillRate with the passive RemHP value.
                multiply *= BattleMath.VariableSkillRate(1.0f - player.Data.Weapon.Data.HpRate, passiveRemHPMultiply);

                // The fell-down bonus is skipped when the player's own HP is empty.
                if (!player.Data.Weapon.Data.HpEmpty)
                {
                    multiply *= BattleMath.VariableSkillRate(BattleManager.Data.Players.FellDownRate, passiveFellDownMultiply);
                }

                var lvRecover = (player.Data.Job.Level / 100.0f) + 1;
                // The result is clamped at zero. For example, recover 10, multiply 1.2, level 50
                // (factor 1.5) and addition 2 give 10 times 1.2 times 1.5 plus 2 = 20 points per
                // second.
                var resultRecover = Mathf.Max(recover * multiply * lvRecover + addition, 0);
                latestRecover = resultRecover;

                // At 20 points per second, one point takes 0.05 seconds.
                var waitSecond = 1.0f / resultRecover;

                if (counter < waitSecond)
                {
                    return;
                }

                // A counter of 0.12 at 0.05 seconds per point adds 2 points and leaves 0.02.
                // Progress can pass 100 here; the next Update sees the gauge full, and End sets it
                // back to 100.
                var skipCount = (int)Mathf.FloorToInt(counter / waitSecond);
                counter -= waitSecond * skipCount;

                progress += skipCount;

                // The partner UI gets the unfilled fraction, 1 - progress / 100.
                player.UIPartner.SetWait(1.0f - ProgressRate);
            }
        }

        /// <summary>
        /// Mez applies only to a non-burnup weapon whose buff has an active Mez effect. On entry
        /// the gauge is restarted through Begin. While mez lasts, mezTimeLeft is the longest
        /// TimeLeft among all of the buff's effects, not only the mez ones. The partner UI is
        /// updated on every call.
        /// </summary>
        private bool DiagnoseMez(Player player)
        {
            var buff = BattleManager.Data.BuffSkill.PlayerBuff(player.Data.Weapon.Data.Id);
            if(player.Data.Weapon.Data.IsBurnup == false &&  
                buff != null && buff.Effects.Values.Any(MezEffect)){
                if(!IsMez){
                    IsMez = true;
                    Begin(player);
                }
                mezTimeLeft = buff.Effects.Values.Max((effect) => effect.TimeLeft);
            }else if(IsMez){
                IsMez = false;
                mezTimeLeft = 0.0f;
            }
            player.UIPartner.SetMez(IsMez);
            return IsMez;
        }
        
        private bool MezEffect(IndividualEffect effect){
            return effect.Data.Parameter == Skill.Parameter.Mez && effect.IsEffect;
        }

        /// <summary>
        /// Empties the gauge and clears RecoveredTime, so End stamps a new time when the gauge next
        /// fills.
        /// </summary>
        public void Begin(Player player)
        {
            counter = 0.0f;
            progress = 0;
            RecoveredTime = 0.0f;

            player.UIPartner.SetWait(1.0f - ProgressRate);
        }

        public void Stun(Player player, float rate)
        {
            counter = 0.0f;

            RecoveredTime = 0.0f;

            // rate is the fraction of the gauge to empty, and the result replaces progress instead
            // of subtracting from it. Rate 0.25 gives floor(0.75 times 100) = 75 even if progress
            // was 50, and a rate of 1 or more gives 0.
            progress = (int)Mathf.FloorToInt((1 - Mathf.Clamp01(rate)) * 100);

            player.UIPartner.SetWait(1.0f - ProgressRate);
        }

        public void Stun(Player player, int value)
        {
            counter = 0.0f;

            RecoveredTime = 0.0f;

            // Subtracts value points and clamps the result to 0..100: progress 30 minus 50 gives
            // 0.
            progress = Mathf.Clamp(progress - value, 0, 100);

            player.UIPartner.SetWait(1.0f - ProgressRate);
        }

        /// <summary>
        /// RecoveredTime comes from Time.timeSinceLevelLoad, which restarts on each scene load.
        /// </summary>
        public void End()
        {
            counter = 0.0f;
            progress = 100;

            if (RecoveredTime == 0.0f)
            {
                RecoveredTime = Time.timeSinceLevelLoad;
            }
        }
    }
}
