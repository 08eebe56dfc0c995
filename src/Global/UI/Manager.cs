/*
 * Singleton hub for the global UI. It holds references to the menu, header, footer, log and
 * background for other code to reach. It keeps a static button lock that the header buttons check.
 * It collects hide requests, keyed per screen, into the visibility of the header and footer. It
 * also loads the menu button atlas and plays the global hide/show animation.
 */
using UnityEngine;
using System.Collections;
using Nordatro;

namespace Global.UI
{
    public class Manager : SingletonMonoBehaviour<Manager>
    {
        #region Properties(Inspactor)

        [Header( "グローバルのボタンを全て無効化する？" )]
        [SerializeField]
        static bool buttonLock;

        [SerializeField]
        [Space( 10f )]
        private GameMenu gameMenu;

        [SerializeField]
        private HeaderText headerText;

        [SerializeField]
        private HeaderButton headerButton;

        [SerializeField]
        private FooterButton footerButton;

        [SerializeField]
        private BalloonMessage oneLineLog;

        [SerializeField]
        private Background background;

        [SerializeField]
        Animator globalAnimator;

        /// <summary>
        /// Stays null until LoadMenuAsset finishes. GameMenu.Setup keeps its current sprites while
        /// it is null.
        /// </summary>
        public AtlasData ButtonAtlas { get; private set; }

        #endregion

        #region Properties

        public static bool IsButtonLock {
            get { return buttonLock; }
            set { buttonLock = value; }
        }

        public GameMenu GameMenu { get { return gameMenu; } }
        public HeaderText HeaderText { get { return headerText; } }
        public HeaderButton HeaderButton { get { return headerButton; } }
        public FooterButton FooterButton { get { return footerButton; } }
        public BalloonMessage OneLineLog { get { return oneLineLog; } }
        public Background Background { get { return background; } }

        #endregion

        /// <summary>
        /// The screens now asking the global menus to hide, with how much each hides.
        /// </summary>
        readonly System.Collections.Generic.Dictionary<HideKey, HideType> hideKeys =
            new System.Collections.Generic.Dictionary<HideKey, HideType>();

        /// <summary>
        /// Hides the footer and one-line log while any key is set (Header), and the header as well
        /// while any key asks for Wide. Setting a key again replaces its type.
        /// </summary>
        public void SetHideGlobal( HideKey key, HideType type )
        {
            hideKeys[key] = type;
            UpdateHideGlobal();
        }

        /// <summary>
        /// Releases one screen's key; the menus come back once no key is left.
        /// </summary>
        public void ResetHideKey( HideKey key )
        {
            if ( hideKeys.Remove( key ) )
            {
                UpdateHideGlobal();
            }
        }

        void UpdateHideGlobal()
        {
            // The visibility comes from all keys together, e.g. {A: Header} hides the footer and
            // log only, adding {B: Wide} hides the header too, and removing B shows the header
            // again while the footer stays hidden for A.
            bool hide = 0 < hideKeys.Count;
            bool wide = hideKeys.ContainsValue( HideType.Wide );
            headerButton.gameObject.SetActive( !wide );
            headerText.gameObject.SetActive( !wide );
            footerButton.gameObject.SetActive( !hide );
            oneLineLog.gameObject.SetActive( !hide );
        }

        /// <summary>
        /// Coroutine that loads the menu bundle a frame at a time and then takes its ButtonAtlas.
        /// </summary>
        public IEnumerator LoadMenuAsset()
        {
            var asset = new AssetLoad.MenuParts();
            var load = asset.LoadBundle();
            while ( load.MoveNext() )
            {
                yield return null;
            }
            ButtonAtlas = asset.GetAtlasData( "ButtonAtlas" );
        }

        /// <summary>
        /// Sets the animator's IsHide and waits until layer 0 has played the Hide or Show state to
        /// its end (normalizedTime at least 1). It keeps waiting for as long as layer 0 is in some
        /// other state.
        /// </summary>
        public IEnumerator HideGlobal( bool value )
        {
            globalAnimator.SetBool( "IsHide", value );
            string animName = value ? "Hide" : "Show";
            while (true)
            {
                var info = globalAnimator.GetCurrentAnimatorStateInfo( 0 );
                if ( info.IsName( animName ) && 1f <= info.normalizedTime )
                {
                    break;
                }

                yield return null;
            }
        }
    }
}
