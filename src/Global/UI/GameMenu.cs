/*
 * Runs the slide-in game menu panel: FadeIn first calls Setup, which picks the optional buttons to
 * show, sets the grid's hideInactive and cell height, and loads button sprites from the Manager's
 * ButtonAtlas. Then it tweens the panel from x=700 to the origin. FadeOut reverses the slide. Both
 * share playTween, so a new slide kills the one still running. Most menu clicks go through
 * MenuClick (fade out, then a scene event) and StatusEnd (put the status scene back to Standby).
 * The reset option asks twice, checks the account on the server and then deletes local save files.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Global.UI
{
    public class GameMenu : MonoBehaviour
    {
        [SerializeField]
        GameObject tiledBG;

        [SerializeField]
        RectTransform trans;

        [SerializeField]
        UIGrid grid;

        [SerializeField]
        Image logoImage;

        [SerializeField]
        Image[] buttonImages;

        public bool IsShow { get; private set; }

        /// <summary>
        /// The slide currently playing. Its OnComplete sets it back to null, so a non-null value
        /// means a slide is still moving.
        /// </summary>
        Tween playTween = null;

        public void Awake ()
        {
            // Starts off-screen at the same x=700 that FadeOut returns to, so the first FadeIn
            // slides in from there.
            trans.anchoredPosition = new Vector2( 700f, 0f );
            tiledBG.SetActive( false );
            IsShow = false;
        }

        /// <summary>
        /// Shows or hides the optional campaign, reset and manga buttons and lays out the grid.
        /// Runs on every FadeIn, so changes to the flags show up the next time the menu opens.
        /// </summary>
        private void Setup ( bool serialValue, bool marathonValue )
        {
            int count = 0;
            // Only the empty string counts as no link; a null link would count as present.
            bool comicValue = MakenConfig.ExternalLink.Comic != string.Empty;

            if ( serialValue ) {
                count += 1;
            }

            if ( marathonValue ) {
                count += 1;
            }

            if ( comicValue ) {
                count += 1;
            }

            // hideInactive is false only when the reset button is shown together with the campaign
            // or manga button, e.g. serial=false, marathon=true, comic=true gives false;
            // marathon=false always gives true.
            grid.hideInactive = ( serialValue || comicValue ) && marathonValue ? false : true;
            // Cells shrink when two or more optional buttons are shown: serial only gives count 1
            // and 150, serial plus marathon gives count 2 and 125.
            grid.cellHeight = count > 1 ? 125 : 150;

            // Atlasからイメージを引いてくる
            Nordatro.AtlasData atlasData = Nordatro.SingletonMonoBehaviour<Manager>.Instance.ButtonAtlas;

            // Each button's GameObject name is both the key for its visibility and the sprite name
            // looked up in the atlas.
            foreach ( Image image in buttonImages ) {

                if ( "btn_menu_campaign" == image.name ) {
                    image.gameObject.SetActive( serialValue );
                }

                if ( "btn_menu_reset" == image.name ) {
                    image.gameObject.SetActive( marathonValue );
                }

                if ( "btn_menu_manga" == image.name ) {
                    image.gameObject.SetActive( comicValue );
                }

                // When the atlas has not loaded yet, the image keeps whatever sprite it already
                // had.
                if ( atlasData != null ) {
                    image.enabled = true;
                    image.sprite = atlasData.FindSprite( image.name );
                }

                // An image without a sprite is disabled rather than drawn blank; one with a sprite
                // is sized to it.
                if ( image.sprite == null ) {
                    image.enabled = false;
                } else {
                    image.SetNativeSize();
                }
            }

            if ( atlasData != null ) {
                logoImage.enabled = true;
                logoImage.sprite = atlasData.FindSprite( "btn_menu_title" );
            }

            if ( logoImage.sprite == null ) {
                logoImage.enabled = false;
            } else {
                logoImage.SetNativeSize();
            }

            grid.enabled = true;
        }

        public void FadeIn ()
        {
            // Setup runs before the IsShow check, so calling FadeIn on an open menu still
            // refreshes the buttons.
            Setup( Nordatro.GameData.ShowSerialCode, Nordatro.GameData.ShowResetMarathon );
            if ( IsShow ) {
                return;
            }
            IsShow = true;

            if ( playTween != null ) {
                // Kill(false) stops the slide where it is without jumping to its end, so the new
                // slide starts from the panel's current position.
                playTween.Kill( false );
            }

            Nordatro.SoundController.PlaySE( Nordatro.Sound.SE.PopupIn );

            // The background is shown at the start of the slide in, but it is hidden only when the
            // slide out finishes.
            tiledBG.SetActive( true );
            playTween = trans.DOAnchorPos( Vector2.zero, 0.2f ).OnComplete( () => {
                playTween = null;
            } ).Play();
        }

        public void FadeOut ()
        {
            if ( !IsShow ) {
                return;
            }
            IsShow = false;

            if ( playTween != null ) {
                playTween.Kill( false );
            }

            Nordatro.SoundController.PlaySE( Nordatro.Sound.SE.PopupOut );
            // If a FadeIn kills this slide, the OnComplete below never runs and the background
            // stays active, which the FadeIn wants anyway.
            playTween = trans.DOAnchorPos( new Vector2( 700f, 0f ), 0.2f ).OnComplete( () => {
                playTween = null;
                tiledBG.SetActive( false );
            } ).Play();
        }

        public void OnCloseClick ()
        {
            FadeOut();
        }

        public void OnNewsClick ()
        {
            // Asks the server for the topic URL with argument 0 and opens the returned url in the
            // browser when the callback arrives.
            ApiCall.GetTopicUrl( 0, ( Model.Url result ) => {
                Application.OpenURL( result.url );
            } );
        }

        public void OnItemClick ()
        {
            MenuClick( Nordatro.SceneSendKey.Item );
            StatusEnd();
        }

        public void OnDictionaryClick ()
        {
            MenuClick( Nordatro.SceneSendKey.Collection );
            StatusEnd();
        }

        public void OnCampaignClick ()
        {
            // Campaign and Story send the same ViralCampaign scene event. They differ only in the
            // selectedSceneType set here, before the event is sent.
            Nordatro.SingletonMonoBehaviour<ViralCampaignEngine.ViralCampaignSceneManager>.TryAction( ( ViralCampaignEngine.ViralCampaignSceneManager manager ) => {
                manager.SendEvent( ViralCampaignEngine.ViralCampaignSceneManager.SceneSendKey.Standby );
                manager.selectedSceneType = ViralCampaignEngine.ViralCampaignSceneManager.SelectSceneType.ViralCampaign;
            } );
            MenuClick( Nordatro.SceneSendKey.ViralCampaign );
            StatusEnd();
        }

        public void OnOptionClick ()
        {
            MenuClick( Nordatro.SceneSendKey.Option );
            StatusEnd();
        }

        /// <summary>
        /// Unlike the other entries, this starts the status scene instead of ending it, and it only
        /// fades the menu out without sending a scene event.
        /// </summary>
        public void OnStatusClick ()
        {
            Nordatro.SingletonMonoBehaviour<StatusEngine.StatusSceneManager>.TryAction( ( StatusEngine.StatusSceneManager manager ) => {
                manager.StartStatus();
            } );
            FadeOut();
        }

        public void OnStoryClick ()
        {
            Nordatro.SingletonMonoBehaviour<ViralCampaignEngine.ViralCampaignSceneManager>.TryAction( ( ViralCampaignEngine.ViralCampaignSceneManager manager ) => {
                manager.SendEvent( ViralCampaignEngine.ViralCampaignSceneManager.SceneSendKey.Standby );
                manager.selectedSceneType = ViralCampaignEngine.ViralCampaignSceneManager.SelectSceneType.Story;
            } );
            MenuClick( Nordatro.SceneSendKey.ViralCampaign );
            StatusEnd();
        }

        public void OnHelpClick ()
        {
            ApiCall.GetHelpUrl( ( Model.Url result ) => {
                Application.OpenURL( result.url );
            } );
        }

        /// <summary>
        /// Only returns the status scene to Standby; the menu stays open.
        /// </summary>
        public void OnSoulClick ()
        {
            StatusEnd();
        }

        public void OnComicClick ()
        {
            Application.OpenURL( MakenConfig.ExternalLink.Comic );
        }

        public void ResetMarathonClick ()
        {
            // The first of two confirmation prompts. Reset runs only when both are accepted.
            Nordatro.SceneFront.TryShowSelect( "夢から醒めて\n全てを忘れますか？\n初期化しますか？", ResetConfirm );
        }

        private void ResetConfirm ( bool value )
        {
            if ( value ) {
                Nordatro.SceneFront.TryShowSelect( "本当に、本当に、初期化しますか？\n後悔はありませんか？\n\n･･･夢から、醒めますか？", Reset );
            }
        }

        /// <summary>
        /// After both prompts are accepted, it lets the server's resettable flag decide.
        /// </summary>
        private void Reset ( bool value )
        {
            if ( value ) {
                ApiCall.GetMyAccount( ( Model.MyAccount result ) => {
                    if ( result.resettable ) {
                        Nordatro.SceneFront.TryShowConfirm( "『夢だった･･･。』", () => {
                            // The reset removes personal.dat and application.dat under
                            // persistentDataPath. File.Delete does not throw when a file is
                            // already missing. It then logs out, sets the tutorial step and
                            // reloads the Title scene.
                            string file = Application.persistentDataPath + "/personal.dat";
                            string app = Application.persistentDataPath + "/application.dat";
                            System.IO.File.Delete( file );
                            System.IO.File.Delete( app );
                            ApiCall.Logout();
                            AdjustEvent.Send( "ResetMarathon" );
                            Nordatro.GameData.TuteeStep = Tutorial.Tutee.DownloadSecond;
                            Application.LoadLevelAsync( "Title" );
                        } );
                    } else {
                        // Here resettable is false, so this hides the reset button the next time
                        // Setup runs.
                        Nordatro.GameData.ShowResetMarathon = result.resettable;
                        Nordatro.SceneFront.TryShowConfirm( " 『ちがう！これは夢なんかじゃない!!』", () => {
                        } );
                    }
                } );
            }
        }

        public void TitleClick ()
        {
            Nordatro.SceneFront.TryShowSelect( "タイトル画面に戻りますか？", ( bool flag ) => {
                if ( flag ) {
                    Application.LoadLevelAsync( "Title" );
                }
            } );
        }

        /// <summary>
        /// Fades the menu out before sending the scene event, for every entry that changes scene.
        /// </summary>
        private void MenuClick ( Nordatro.SceneSendKey key )
        {
            FadeOut();
            Nordatro.SingletonMonoBehaviour<Nordatro.SceneManager>.Instance.SendEvent( key );
        }

        /// <summary>
        /// Clears startFlag and sends Standby to the status scene, if it exists, so the status view
        /// closes when another screen is picked.
        /// </summary>
        private void StatusEnd ()
        {
            Nordatro.SingletonMonoBehaviour<StatusEngine.StatusSceneManager>.TryAction( ( StatusEngine.StatusSceneManager manager ) => {
                manager.startFlag = false;
                manager.SendEvent( StatusEngine.StatusSceneManager.SceneSendKey.Standby );
            } );
        }
    }
}
