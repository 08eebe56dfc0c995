/*
 * Dispatches a player motion trigger to its effect and returns whether the trigger was handled.
 * The hit triggers call the player's attack or blaze impact, and the three voice triggers play a
 * clip for the player's current weapon with voice ids 11, 12 and 13. Any other trigger returns
 * false.
 */
using Nordatro;
using UnityEngine;

namespace BattleEngine
{
    // モーションに登録されているイベント名はリプレースしません。
    public static class  PlayerTriggerExtension
    {
        public static bool Run(this PlayerTrigger trigger, Player player)
        {
            switch(trigger)
            {
                case PlayerTrigger.SM_AtkHit:
                return AtkHit(player);
                case PlayerTrigger.SM_BlazeHit:
                return BlazeHit(player);
                case PlayerTrigger.SM_AtkVo1:
                return AtkVoice(player, 11);
                case PlayerTrigger.SM_AtkVo2:
                return AtkVoice(player, 12);
                case PlayerTrigger.SM_AtkVo3:
                return AtkVoice(player, 13);
                default:
                return false;
            }
        }

        static bool AtkHit(Player player)
        {
            player.AttackImpact();
            return true;
        }

        static bool BlazeHit(Player player)
        {
            player.BlazeImpact();
            return true;
        }

        static bool AtkVoice(Player player, int voiceId)
        {
            // The clip is looked up by the player's weapon id together with the voice id passed in
            // from Run.
            int weaponId = player.Data.Weapon.Data.WeaponId;
            AudioWeapon.Play(weaponId, voiceId, false);
            return true;
        }
    }
}
