/*
 * Plays the new-weapon greeting. Play loads the weapon's greeting asset and fills in the
 * character, icons, name and intro text from the drop. It then runs Show, waits for the Loop state
 * and waits on the greeting voice until it ends or Skip is called. Finally it runs Hide and
 * deactivates the object. PlayVoice starts the voice, and its end callback clears sound, the state
 * that Play polls.
 */
using System.Collections;
using Nordatro;
using Nordatro.UI;
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
    /// <summary>
    /// 武器入手演出
    /// </summary>
    public class WeaponNew : MonoBehaviour
    {
        // ------------------------------------------------ serialize field

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private RawImage character;

        [SerializeField]
        private Image elementIcon;

        [SerializeField]
        private Image rarityIcon;

        [SerializeField]
        private Image typeIcon;

        [SerializeField]
        private Text weaponName;

        [SerializeField]
        private Text message;

        // ------------------------------------------------ private field

        private bool isSkip;

        private int weaponId;

        private ISoundPlayer sound;

        // ------------------------------------------------ public method

        /// <summary>
        /// GameObject アクティブ状態指定
        /// </summary>
        public void SetActive( bool value )
        {
            this.gameObject.SetActive( value );
        }

        /// <summary>
        /// 演出開始
        /// </summary>
        public IEnumerator Play( ResultDropWeapon drop )
        {
            this.weaponId = drop.WeaponId;

            BattleAsset asset = BattleManager.Asset;
            var load = asset.LoadGreetWeapon( this.weaponId );
            while ( load.MoveNext() ){ yield return null; }

            // These are reset after loading, so a Skip or PlayVoice call made while the asset
            // loads is discarded.
            isSkip = false;
            sound = null;

            SetActive( true );

            character.texture = asset.GreetWeapon();
            character.SetNativeSize();

            elementIcon.sprite = IconAtlas.ElementIcon( drop.ElementId );
            elementIcon.SetNativeSize();

            rarityIcon.sprite = IconAtlas.RarityDetailIcon( drop.RarityCode );
            rarityIcon.SetNativeSize();

            typeIcon.sprite = IconAtlas.WeaponTypeIcon( drop.TypeId );
            typeIcon.SetNativeSize();

            weaponName.text = drop.Name;
            message.text = drop.Intro;

            animator.Play( "Show" , 0 , 0 );

            AnimatorStateInfo info;
            while ( true )
            {
                yield return null;
                info = animator.GetCurrentAnimatorStateInfo( 0 );
                if ( info.IsName( "Loop" ) ){ break; }
            }

            // If no voice is playing when Loop is reached, this wait is skipped and Hide starts at
            // once; Skip calls Stop(1.0f) on the voice and moves on.
            while ( sound!=null && sound.IsActive )
            {
                if ( isSkip )
                {
                    sound.Stop( 1.0f );
                    break;
                }

                yield return null;
            }

            animator.SetBool( "IsHide" , true );

            while( true )
            {
                yield return null;
                info = animator.GetCurrentAnimatorStateInfo( 0 );
                // The object is hidden only after the Hide state has run one full cycle.
                if ( info.IsName( "Hide" ) && 1.0f <= info.normalizedTime ){ break; }
            }

            SetActive( false );
        }

        /// <summary>
        /// 挨拶の再生スキップ
        /// </summary>
        public void Skip()
        {
            isSkip = true;
        }

        /// <summary>
        /// 挨拶再生
        /// </summary>
        public void PlayVoice()
        {
            // This uses the weapon id from the latest Play, and its end callback clears sound so
            // the wait loop in Play can finish.
            sound = WeaponVoice.Play( this.weaponId , 3 , true , 0 , null , _ =>
            {
                sound = null;
            } );
        }
    }
}
