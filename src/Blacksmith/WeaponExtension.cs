/*
 * Interpolates a stat linearly from initial at level 1 toward maximum at max_max_level, rounding
 * down.
 */
namespace Blacksmith
{
    using AssetLoad;
    using Nordatro;
    using Model;
    using UnityEngine;

    public static class WeaponExtension
    {
        public static int NextStatus(this Weapon weapon, int level, int initial, int maximum)
        {
            // 武器最大のメモリが4だった場合、
            // 戦力差を3で割った値を、現在のレベル-1倍して、初期値を足した数値
            var diff = (float)(maximum-initial)/(float)(weapon.max_max_level-1);
            // Example: initial 100, maximum 400 and max_max_level 4 give a step of 100, so level 3
            // returns 300 and level 1 returns the initial value.
            var next = (diff*(level-1));
            return (int)Mathf.Floor(next+initial);
        }
    }
}
