/*
 * Drives the boss area marker on the route through an Animator and reports when its battle
 * animation has finished. After ChangeSecret, IsPlaying watches the SecretBattle state instead of
 * NormalBattle.
 */
namespace BattleEngine.UI
{
    using UnityEngine;

    /// <summary>
    /// ボスエリア.
    /// </summary>
    public class RouteBoss : MonoBehaviour
    {
        [SerializeField]
        private Animator animator = null;

        public void SetPosition(int count)
        {
            Vector2 area = Vector2.zero;

            // Uses the same spacing as the attention marker: 100 units left for each count beyond
            // one.
            area.x = -100 * (count - 1);

            RectTransform rectTran = (RectTransform)this.transform;

            rectTran.anchoredPosition = area;
        }

        /// <summary>
        /// ボス出現演出を実行. 
        /// </summary>
        public void ChangeSecret()
        {
            this.animator.SetBool("IsSecret", true);
        }

        /// <summary>
        /// 挑戦演出を再生.
        /// </summary>
        public void PlayBattle()
        {
            this.animator.SetBool("IsBattle", true);
        }

        /// <summary>
        /// 演出再生中か.
        /// </summary>
        public bool IsPlaying()
        {
            AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);

            if (this.animator.GetBool("IsSecret"))
            {
                // Counts as playing until the state's normalized time passes 1, the end of its
                // first loop. While the Animator is in any other state, this returns true.
                return !(info.IsName("SecretBattle") && 1f < info.normalizedTime);
            }

            return !(info.IsName("NormalBattle") && 1f < info.normalizedTime);
        }
    }
}
