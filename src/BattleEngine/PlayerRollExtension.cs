/*
 * Classifies a roll: IsMain is true only for Main, and IsSub only for Sub1 or Sub2, so any other
 * roll value is neither.
 */
using UnityEngine;

namespace BattleEngine
{
    public static class PlayerRollExtension
    {
        public static bool IsMain(this PlayerRoll roll)
        {
            return PlayerRoll.Main == roll;
        }
        public static bool IsSub(this PlayerRoll roll)
        {
            return PlayerRoll.Sub1 == roll || PlayerRoll.Sub2 == roll;
        }
    }
}
