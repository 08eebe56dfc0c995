/*
 * Places the player marker and reports when its Pass animation ends; SetPosition puts wave N at x
 * = -100*(N-1), so wave 3 sits at -200.
 */
using UnityEngine;

namespace BattleEngine.UI
{
    public class RoutePlayer : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        public void SetPosition( int count )
        {
            Vector2 pos = Vector2.zero;
            pos.x = -100 * (count-1);
            RectTransform rt = transform as RectTransform;
            rt.anchoredPosition = pos;
        }

        public void StartMove()
        {
            animator.SetBool( "IsPass" , true );
        }

        public bool IsMove()
        {
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo( 0 );
            // IsMove returns false only once the Pass state has run past one full cycle; in any
            // other state it returns true.
            bool isEnd = info.IsName( "Pass" ) && 1.0f < info.normalizedTime;
            return !isEnd;
        }
    }
}
