/*
 * Tracks whether a player is guarding and whether the guard is still inside a "just" window of
 * justTime seconds. Enable(true) restarts the window timer, and Update advances the timer only
 * while the window is open. QuitJust pushes the timer past the window at once.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class PlayerGuard
    {
        private ObscuredBool isGuard = false;

        private ObscuredFloat justTime;

        private ObscuredFloat justTimer;

        public bool IsGuard
        {
            get
            {
                return isGuard;
            }
        }

        public bool IsJust
        {
            get
            {
                return justTimer <= justTime;
            }
        }

        public PlayerGuard()
        {
        }

        public PlayerGuard(float justTime)
        {
            this.justTime = justTime;
        }

        public void Enable(bool flag)
        {
            if (flag)
            {
                justTimer = 0.0f;
            }
            isGuard = flag;
        }

        public void QuitJust()
        {
            // Adding 1 + justTime always lifts the timer above justTime and closes the window:
            // with justTime 0.2 and a timer of 0.05, the timer becomes 1.25.
            justTimer += 1.0f + justTime;
        }

        public void Update(float delta)
        {
            if(IsJust)
            {
                justTimer += delta;
            }
        }
    }
}
