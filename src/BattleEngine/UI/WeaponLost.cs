/*
 * Plays the weapon-destroyed sequence. Setup loads the character and weapon card textures for an
 * id and resets the disintegration and the PlayEnd flag. StartFinish then starts a looping float
 * on the card and a coroutine that waits for voice 23, dissolves the character, waits for the
 * voice to end and sets PlayEnd. SetActive(true) raises IsPlaying, and EndFinish or
 * SetActive(false) lowers it. The float and shake tweens exclude each other, because starting
 * either one kills both first.
 */
using System.Collections;
using DG.Tweening;
using Nordatro;
using Nordatro.UI;
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
    /// <summary>
    /// 武器破壊演出
    /// </summary>
    public class WeaponLost : MonoBehaviour
    {
        // ------------------------------------------------ serialize field

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private RawImage girlImage;

        [SerializeField]
        private RawImage weaponImage;

        [SerializeField]
        private Image lostLabel;

        [SerializeField]
        private LostGirl lostGirl;

        [SerializeField]
        private AnimationCurve easeCurve;

        // ------------------------------------------------ private field

        private int weaponId;

        private Tween tweenShake;

        private Tween tweenFloat;

        // ------------------------------------------------ private field

        /// <summary>
        /// 再生中かどうか
        /// </summary>
        public bool IsPlaying{ get; private set; }

        // ------------------------------------------------ public method

        /// <summary>
        /// GameObject アクティブ状態指定
        /// </summary>
        public void SetActive( bool value )
        {
            IsPlaying = value;
            gameObject.SetActive( value );
        }

        /// <summary>
        /// 表示物群を武器IDをもとにセットアップ
        /// </summary>
        public void Setup( int weaponId )
        {
            // The id is kept for the voice call in PlayLostGirl, so Setup must run before
            // StartFinish.
            this.weaponId = weaponId;

            girlImage.texture = BattleManager.Asset.WeaponDamageLL( weaponId );
            girlImage.SetNativeSize();
            // The character starts 200 units below centre, while the card is placed back at
            // centre.
            girlImage.rectTransform.anchoredPosition = new Vector2( 0 , -200 );

            weaponImage.texture = BattleManager.Asset.WeaponCard( weaponId );
            weaponImage.SetNativeSize();
            weaponImage.rectTransform.anchoredPosition = Vector2.zero;

            lostGirl.Desintegration = 0;
            animator.SetBool( "PlayEnd" , false );
        }

        // ------------------------------------------------ private method

        private IEnumerator PlayLostGirl()
        {
            // The start callback sets sound and the end callback clears it, so this one variable
            // marks both when the voice begins and when it has finished.
            ISoundPlayer sound = null;
            WeaponVoice.PlayOverlap( this.weaponId , 23 , false ,
                (player) => { sound = player; } ,
                (player) => { sound = null; }
            );

            // The coroutine stays here until the start callback has run.
            while ( sound == null ){ yield return null; }

            // The dissolve follows the clip length but never drops below 3 s; a 2.2 s clip gives 3
            // s and a 4.5 s clip gives 4.5 s.
            float time = Mathf.Max( 3.0f , sound.ClipLength);
            var tween = DOTween.To(
                () => 0.0f,
                (value) => { this.lostGirl.Desintegration = value; },
                1.0f , time );
            tween.SetEase( Ease.InQuart );

            // PlayEnd is set only after both the dissolve and the voice are done, whichever ends
            // last.
            while ( tween.IsPlaying() ){ yield return null; }
            while ( sound != null )    { yield return null; }

            this.animator.SetBool( "PlayEnd" , true );
        }

        /// <summary>
        /// 破壊演出開始
        /// </summary>
        public void StartFinish()
        {
            StartFloat();
            StartCoroutine( PlayLostGirl() );
        }
        
        /// <summary>
        /// 破壊演出終了通知
        /// </summary>
        public void EndFinish()
        {
            IsPlaying = false;
        }

        /// <summary>
        /// 武器画像に浮遊エフェクトを適用開始
        /// </summary>
        public void StartFloat()
        {
            StopFloat();
            StopShake();

            // The card moves to local y 30 over 6 s, shaped by easeCurve. A loop count of -1
            // repeats it until StopFloat or StartShake kills it.
            tweenFloat = weaponImage.transform.DOLocalMoveY( 30 , 6.0f ).SetEase(easeCurve).SetLoops( -1 );
        }

        /// <summary>
        /// 武器画像の浮遊エフェクトを解除
        /// </summary>
        public void StopFloat()
        {
            if ( tweenFloat != null )
            {
                // Clearing the field after Kill makes a second StopFloat call do nothing.
                tweenFloat.Kill( false );
                tweenFloat = null;
            }
        }

        /// <summary>
        /// 武器画像に震えエフェクトを適用開始
        /// </summary>
        public void StartShake()
        {
            StopFloat();
            StopShake();

            // The card shakes for 1 s with strength 15, vibrato 20, randomness 90 and no snapping,
            // repeated without end.
            this.tweenShake = weaponImage.transform.DOShakePosition( 1.0f , 15 , 20 , 90 , false );
            this.tweenShake.SetLoops( -1 );
        }

        /// <summary>
        /// 武器画像の震えエフェクトを解除
        /// </summary>
        public void StopShake()
        {
            if ( tweenShake != null )
            {
                tweenShake.Kill( false );
                tweenShake = null;
            }
        }
    }
}
