/*
 * Target cursor on the battle UI. Its visibility lives only in the Animator's "visible" bool,
 * which IsVisible reads and SetVisible writes. A click on the marker calls
 * EnableRandomTarget(true) on the enemy HP control.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace BattleEngine.UI
{
    /// <summary>
    /// ターゲットマーカー
    /// </summary>
    public class TargetMarker : MonoBehaviour 
        , IPointerClickHandler
    {
        // =================== Serialize ======================

        [SerializeField]
        private Animator animator;

        // ================== Property ========================

        private RectTransform myRect;
        public RectTransform MyRect { 
            get
            {
                // The RectTransform is looked up on first use and cached after that.
                if ( myRect == null )
                {
                    myRect = GetComponent<RectTransform>();
                }
                return this.myRect;
            }
        }

        public bool IsVisible{ get{ return animator.GetBool( "visible" ); } }

        // =================== Method =========================

        /// <summary>
        /// カーソル表示状態指定
        /// </summary>
        public void SetVisible( bool value )
        {
            // When the Animator is inactive or disabled, the request is dropped rather than
            // queued, so IsVisible keeps its old value.
            if ( animator.isActiveAndEnabled )
            {
                animator.SetBool( "visible" , value );
            }
        }

        /// <summary>
        /// クリックイベント
        /// </summary>
        public void OnPointerClick( PointerEventData eventData )
        {
            BattleManager.UI.Root.Control.EnemyHP.EnableRandomTarget( true );
        }
    }
}
