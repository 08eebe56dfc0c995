/*
 * Holds the background and music IDs for a boosted battle. Both are set once in the constructor
 * and kept as ObscuredInt values converted from the int arguments.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    /// <summary>
    /// ブースト設定
    /// </summary>
    public class BattleBoost
    {
        public BattleBoost(int bg, int music)
        {
            this.Background = bg;
            this.Music = music;
        }

        /// <summary>
        /// 背景ID
        /// </summary>
        public ObscuredInt Background { get; private set; }

        /// <summary>
        /// 音楽ID
        /// </summary>
        public ObscuredInt Music { get; private set; }
    }
}
