/*
 * Drives one route step's Animator with three bools: StepActive sets IsActive and IsSecret,
 * ChangeSecret sets only IsSecret, and StepPass sets IsPass.
 */
using UnityEngine;

namespace BattleEngine.UI
{
    // 道のり用 踏破地点
    public class RouteStep : MonoBehaviour
    {
        // ------------------------------------------------ serialize field

        [SerializeField]
        private Animator animator;

        // ------------------------------------------------ public method

        /// <summary>
        /// ステップを有効化する
        /// </summary>
        public void StepActive( bool value , bool secret )
        {
            animator.SetBool( "IsActive" , value );
            // IsSecret is written on every call, so StepActive(true, false) also clears a secret
            // look set earlier by ChangeSecret.
            animator.SetBool( "IsSecret" , secret );
        }

        /// <summary>
        /// 秘すスキル発動時の演出ととも秘境へ移動
        /// </summary>
        public void ChangeSecret()
        {
            animator.SetBool( "IsSecret" , true );
        }

        /// <summary>
        /// 先に進んだ際の演出（波ごとに一回）
        /// </summary>
        public void StepPass()
        {
            animator.SetBool( "IsPass" , true );
        }
    }
}
