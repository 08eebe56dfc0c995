/*
 * Advances the route counter animation, and copies the current wave number, the maximum wave count
 * and the surviving enemy count from battle data into the header.
 */
namespace BattleEngine.UI
{
    using UnityEngine;

    /// <summary>
    /// 時戦計.
    /// </summary>
    public class RouteCounter : MonoBehaviour
    {
        [SerializeField]
        private Animator animator = null;

        /// <summary>
        /// カウントを進める.
        /// </summary>
        public void Countup()
        {
            this.animator.SetBool("IsNext", true);
        }

        /// <summary>
        /// ヘッダーを更新.
        /// </summary>
        public void UpdateHeader()
        {
            var wave  = BattleManager.Data.Wave;
            var head  = BattleManager.UI.Root.Header;

            // Both wave values are cast to int for the header. The enemy count is passed as it is.
            head.SetWaveCount((int)wave.Data.WaveCount, (int)wave.Data.MaxCount);
            head.SetEnemyCount(wave.StrikeTroop.SurvivorCount);
        }
    }
}
