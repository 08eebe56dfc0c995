/*
 * Maps a job type to a suffix string: the six listed job types all give "001", and any other value
 * gives an empty string.
 */
namespace BattleEngine
{
    public static class PlayerJobTypeExtension
    {
        public static string MovieSuffix(this PlayerJobType job)
        {
            switch (job)
            {
                case PlayerJobType.Noble:
                case PlayerJobType.Fighter:
                case PlayerJobType.Rogue:
                case PlayerJobType.Archer:
                case PlayerJobType.Sorcerer:
                case PlayerJobType.Samurai:
                    return "001";
                default:
                    return string.Empty;
            }
        }
    }
}
