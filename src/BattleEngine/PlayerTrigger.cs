/*
 * Parses a comma-separated trigger tag and runs the matching player action. The first field picks
 * attack impact, blaze impact or a weapon voice, and PlayVoice reads a voice id from the second
 * field. Run returns true in every branch, which PlayerTriggerEvent treats as done, so each
 * trigger fires once.
 */
using System;

namespace BattleEngine
{
    public struct PlayerTrigger
    {
        private string[] values;

        public PlayerTrigger(string tag)
        {
            // string.Split always gives at least one element, so values[0] exists; for example,
            // "SM_Voice,5" gives two fields.
            values = tag.Split(',');
        }

        public bool Run(Player player)
        {
            if (values.Length == 0)
            {
                return true;
            }

            // Names are compared without regard to case, so "sm_atkhit" also matches.
            if (string.Compare("SM_AtkHit", values[0], true) == 0)
            {
                return AtkHit(player);
            }
            if (string.Compare("SM_BlazeHit", values[0], true) == 0)
            {
                return BlazeHit(player);
            }
            if (string.Compare("SM_Voice", values[0], true) == 0)
            {
                return PlayVoice(player);
            }
            if (string.Compare("SM_AtkVo1", values[0], true) == 0)
            {
                // The three fixed attack voice tags map to voice ids 11, 12 and 13 of the player's
                // weapon.
                return AtkVoice(player, 11);
            }
            if (string.Compare("SM_AtkVo2", values[0], true) == 0)
            {
                return AtkVoice(player, 12);
            }
            if (string.Compare("SM_AtkVo3", values[0], true) == 0)
            {
                return AtkVoice(player, 13);
            }

            // A tag that matches no name is reported at error level with its first field.
            UnityEngine.Debug.LogErrorFormat("Not Player Trigger ({0})", values[0]);

            return true;  // 失敗したら削除
        }

        private bool AtkHit(Player player)
        {
            player.AttackImpact();
            return true;
        }

        private bool BlazeHit(Player player)
        {
            player.BlazeImpact();
            return true;
        }

        private bool AtkVoice(Player player, int voiceId)
        {
            int weaponId = (int)player.Data.Weapon.Data.WeaponId;
            Nordatro.WeaponVoice.Play(weaponId, voiceId);
            return true;
        }

        private bool PlayVoice(Player player)
        {
            // Only a tag with exactly two fields plays a voice. int.Parse throws on a non-numeric
            // id, and PlayerTriggerEvent catches that, logs it and removes the trigger.
            if (values.Length == 2)
            {
                int voiceId = int.Parse(values[1]);
                int weaponId = (int)player.Data.Weapon.Data.WeaponId;
                Nordatro.WeaponVoice.Play(weaponId, voiceId);
            }
            return true;
        }
    }
}
