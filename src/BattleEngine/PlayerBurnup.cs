/*
 * Counts down fuel each frame for a player whose weapon data has IsBurnup set, unless the weapon
 * also has PreventBurnup. The first qualifying Update only loads MaximumFuel and shows the timer.
 * Each later call subtracts delta, and when fuel reaches zero it calls DownLP and then either pins
 * fuel at zero (Irreversible) or refills it.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class PlayerBurnup
    {
        /// <summary>
        /// The value -1 means the countdown has not started; the first qualifying Update replaces
        /// it with MaximumFuel.
        /// </summary>
        private ObscuredFloat fuel = -1.0f;

        public PlayerBurnup()
        {
        }

        public void Update(Player player, float delta)
        {
            if (player.Data.Weapon.Data.PreventBurnup)
            {
                return;
            }
            if (player.Data.Weapon.Data.IsBurnup == false)
            {
                return;
            }

            if (fuel == -1.0f)
            {
                fuel = BattleManager.Data.Basic.MaximumFuel;
                player.UIPartner.Burnup.SetActive(true);
                player.UIPartner.Burnup.SetTime(fuel);
                return;
            }

            fuel -= delta;
            if (fuel <= 0)
            {
                player.DownLP();

                // ゼロにしたら死ぬ
                if (player.Data.Weapon.Data.Irreversible)
                {
                    // With fuel pinned at zero, every later Update takes it below zero again, so
                    // DownLP is called on each frame.
                    fuel = 0.0f;
                }
                else
                {
                    player.UIPartner.ShowLpMinus();

                    // Adding instead of assigning keeps the overshoot: with a maximum of 30 and
                    // fuel at -0.2, the new fuel is 29.8.
                    fuel += BattleManager.Data.Basic.MaximumFuel;
                }
            }

            player.UIPartner.Burnup.SetTime(fuel);
        }
    }
}
