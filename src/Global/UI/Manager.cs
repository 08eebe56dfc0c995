using UnityEngine;
using System.Collections;
using Nordatro;

namespace Global.UI
{
    public class Manager : SingletonMonoBehaviour<Manager>
    {
        #region Properties(Inspactor)

        /// <summary>
        /// Unity does not serialize static fields, so this never appears in the Inspector. It can
        /// only be set through IsButtonLock.
        /// </summary>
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
        /// Stays null until LoadMenuAsset finishes. GameMenu.Setup keeps the scene's own sprites
        /// while it is null.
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
        /// The state name must be "Hide" or "Show". Any other name makes the loop wait forever.
        /// </summary>
        public IEnumerator HideGlobal( bool value )
        {
            globalAnimator.SetBool( "IsHide", value );
            string animName = value ? "Hide" : "Show";
            while (true)
            {
                var info = globalAnimator.GetCurrentAnimatorStateInfo( 0 );
                // Waits until the target state has played at least one full cycle of layer 0.
                if ( info.IsName( animName ) && 1f <= info.normalizedTime )
                {
                    break;
                }

                yield return null;
            }
        }
    }
}
