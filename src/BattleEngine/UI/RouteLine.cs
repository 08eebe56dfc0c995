using UnityEngine;

namespace BattleEngine.UI
{
    /// <summary>
    /// 道のり用 点と点を互いに結ぶ線
    /// </summary>
    public class RouteLine : MonoBehaviour
    {
        // ------------------------------------------------ serialize field

        [SerializeField]
        private Animator animator;

        // ------------------------------------------------ public method

        /// <summary>
        /// ラインを有効化する
        /// </summary>
        public void LineActive( bool value )
        {
            // Drives the animator's "IsActive" flag; RouteRoad sets it true for lines from the
            // current wave onward.
            animator.SetBool( "IsActive" , value );
        }

        /// <summary>
        /// 先に進んだ際の演出（波ごとに一回）
        /// </summary>
        public void LinePass()
        {
            // Only ever sets "IsPass" true; nothing here resets it, so each line plays its pass
            // effect once.
            animator.SetBool( "IsPass" , true );
        }
    }
}
