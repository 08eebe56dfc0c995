/*
 * Looks up an evolution recipe's before and after weapons in MasterData and sorts recipes into two
 * kinds by the after weapon's evolve_count.
 */
using Model;
using Nordatro;

public static class EvolutionRecipeExtensions
{
    public static Weapon BeforeWeapon(this EvolutionRecipe recipe)
    {
        return MasterData.GetWeapon(recipe.before_weapon_id);
    }

    public static Weapon AfterWeapon(this EvolutionRecipe recipe)
    {
        return MasterData.GetWeapon(recipe.after_weapon_id);
    }

    public static bool IsModify(this EvolutionRecipe recipe)
    {
        var after = recipe.AfterWeapon();
        // Modify means an evolve_count of 1 or less, so IsModify and IsEvolve never both hold.
        // Both are false when AfterWeapon returns null.
        return after != null && !(1 < after.evolve_count);
    }

    public static bool IsEvolve(this EvolutionRecipe recipe)
    {
        var after = recipe.AfterWeapon();
        return after != null && 1 < after.evolve_count;
    }
}
