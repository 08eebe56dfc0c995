/*
 * Decides whether a user weapon is locked for a blacksmith job. Being lost, hunting, in the depot
 * or in the dock always locks it. For Remodel, it is also locked when the weapon has no evolution
 * recipe or the recipe has no target weapon; for any other work type, it is locked at maximum
 * level.
 */
namespace Blacksmith
{
    using Model;

    public static class UserWeaponExtension
    {
        public static bool IsLocked(this UserWeapon uWeapon, WorkType type)
        {
            var ret = false;
            // ロスト状態だった場合はロック
            ret |= uWeapon.IsLost();
            // ハント中はロック
            ret |= uWeapon.hunting;
            // 倉庫検査中はロック
            ret |= uWeapon.in_depot;
            // ドック入り中はロック
            ret |= uWeapon.in_dock;
            // 鍛冶作業内容が進化の場合
            if (type == WorkType.Remodel) {
                var weapon = uWeapon.TryGetWeapon();
                var recipe = weapon.EvolutionRecipe();
                // 一段進化完了でもレシピが存在しない場合はロックする
                ret |= (recipe == null || recipe.after_weapon_id == 0);
            }
            // 鍛冶作業内容が強化の場合
            else {
                // レベルが最大値に生っている場合はロック
                ret |= uWeapon.IsLvMax();
            }
            // The checks are ORed together, so any one true condition locks the weapon.
            return ret;
        }
    }
}
